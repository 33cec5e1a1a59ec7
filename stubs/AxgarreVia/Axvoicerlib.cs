/*
 * Stands in for AxgarreVia.Axvoicerlib, the ActiveX wrapper of the E1 card library (the vendor's
 * voicerlib control, which can't be had here), with only the members that MireRo.E1's
 * BrabevanLibAL calls and the RaiseOnOn* methods that AxgarreVia's AxvoicerlibEventMulticaster calls.
 * Its cards and calls come from the settings file "Axvoicerlib.cfg" in ConfigPath, one item a line:
 *   card <type, hex> <ports>                                          one line for each card
 *   call <port> <seconds> <logger call type> <caller id> <E1 number> <audio file>
 *   alarm <card> <alarm code>
 * Once a port's input buffer is enabled its calls are played in the settings' order through the
 * multicaster's logger events: digits collected (1), line ready (22), after the seconds line off
 * (23). RecordFile writes the wave file from the call's audio file; an alarm line raises OnE1Alarm.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace AxgarreVia
{
    public class Axvoicerlib
    {
        private readonly List<string[]> _cards = new List<string[]>();
        private readonly List<string[]> _script = new List<string[]>();
        private readonly HashSet<short> _inputs = new HashSet<short>();
        private readonly Dictionary<short, string[]> _calls = new Dictionary<short, string[]>();
        private readonly Dictionary<short, short> _formats = new Dictionary<short, short>();
        private readonly HashSet<short> _recordings = new HashSet<short>();
        private AxvoicerlibEventMulticaster _sink;
        private Thread _player;

        public string ConfigPath { get; set; }
        public bool DriverEnabled { get; private set; }

        public event _DvoicerlibEvents_OnLoggerEventEventHandler OnLoggerEvent;
        public event _DvoicerlibEvents_OnE1AlarmEventHandler OnE1Alarm;
        public event _DvoicerlibEvents_OnCallerIDEventHandler OnCallerID;
        public event _DvoicerlibEvents_OnErrorDetectedEventHandler OnErrorDetected;
        public event _DvoicerlibEvents_OnRecordStopEventHandler OnRecordStop;

        /// <summary>
        /// An AxImp wrapper derives from AxHost, and there CreateControl creates the ActiveX
        /// control; this class is not a control, and CreateControl only builds the event
        /// multicaster. StopRecordFile and Play raise their events through that multicaster, so
        /// CreateControl has to run before either of them.
        /// </summary>
        public void CreateControl()
        {
            _sink = new AxvoicerlibEventMulticaster(this);
        }

        public short StartBrabevanLib()
        {
            if (DriverEnabled) return 1108;
            _cards.Clear();
            _script.Clear();
            var settings = Path.Combine(ConfigPath, "Axvoicerlib.cfg");
            foreach (var line in File.Exists(settings) ? File.ReadAllLines(settings) : new string[0])
            {
                var item = line.Split(new[] { ' ' }, 7, StringSplitOptions.RemoveEmptyEntries);
                if (item.Length > 0 && item[0] == "card") _cards.Add(item);
                else if (item.Length > 0) _script.Add(item);
            }
            DriverEnabled = true;
            return 0;
        }

        public short ShutdownBrabevanLib()
        {
            DriverEnabled = false;
            return 0;
        }

        public short GetCardsCount() { return (short)_cards.Count; }
        public short GetPortsCount() { return (short)_cards.Sum(c => short.Parse(c[2])); }
        public short GetCardType(short card) { return Convert.ToInt16(_cards[card - 1][1], 16); }
        public void GetCardInfo(short card, string cardInfo) { Write(cardInfo, string.Join(" ", _cards[card - 1])); }

        public short GetCardNumber(short port)
        {
            for (short card = 1, first = 1; card <= _cards.Count; first += short.Parse(_cards[card - 1][2]), card++)
                if (port < first + short.Parse(_cards[card - 1][2])) return card;
            return 0;
        }

        /// <summary>
        /// 1 (digital) for a port of a card, 0x63 (unknown) for none.
        /// </summary>
        public short GetPortInterface(short port) { return (short)(GetCardNumber(port) > 0 ? 1 : 0x63); }

        public short SetCardSyncMode(short card, short syncMode) { return Card(card); }
        public short SetAlarmMode(short card, short mode) { return Card(card); }
        public short SetE1CRC4Option(short card, short e1Device, short enable) { return Card(card); }
        public short DefinePortResource(short port, short card, short cardChannel) { return Card(card); }
        public short ResetPortResource() { return 0; }
        public short CreateLoggerControl(short port, short type) { return Port(port); }
        public short CreateLoggerCCS(short port, short type) { return Port(port); }
        public short DestroyLoggerControl(short port) { return Port(port); }

        public short SetRecordFormat(short port, short fileFormat)
        {
            _formats[port] = fileFormat;
            return Port(port);
        }

        public short EnableInputBuffer(short port, short agcEnable)
        {
            lock (_inputs) _inputs.Add(port);
            if (_player == null) (_player = new Thread(Play) { IsBackground = true }).Start();
            return Port(port);
        }

        public short DisableInputBuffer(short port)
        {
            lock (_inputs) _inputs.Remove(port);
            return Port(port);
        }

        public short GetLoggerCallType(short port) { return short.Parse(_calls[port][3]); }
        public short GetCallerID(short port, string szCID) { Write(szCID, _calls[port][4]); return 0; }
        public short GetE1Number(short port, string szE1Number) { Write(szE1Number, _calls[port][5]); return 0; }
        public bool IsRecording(short port) { lock (_recordings) return _recordings.Contains(port); }

        public void ReturnCodeToString(short wReturn, string s)
        {
            Write(s, wReturn == 0 ? "Sucesso" : "Erro " + wReturn);
        }

        /// <summary>
        /// Writes the wave file of the port's call: a 16-bit mono header for the port's record
        /// format (16 kHz for ffWave49, else 8 kHz), then the bytes of the call's audio file.
        /// </summary>
        public short RecordFile(short port, string fileName, string termDigits)
        {
            string[] call;
            if (!_calls.TryGetValue(port, out call)) return 1106;
            var audio = File.ReadAllBytes(call[6]);
            short format;
            var rate = _formats.TryGetValue(port, out format) && format == 5 ? 16000 : 8000;
            using (var writer = new BinaryWriter(File.Create(fileName)))
            {
                writer.Write(Encoding.ASCII.GetBytes("RIFF"));
                writer.Write(36 + audio.Length);
                writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                writer.Write(16);
                writer.Write((short)1);
                writer.Write((short)1);
                writer.Write(rate);
                writer.Write(rate * 2);
                writer.Write((short)2);
                writer.Write((short)16);
                writer.Write(Encoding.ASCII.GetBytes("data"));
                writer.Write(audio.Length);
                writer.Write(audio);
            }
            lock (_recordings) _recordings.Add(port);
            return 0;
        }

        public short StopRecordFile(short port)
        {
            lock (_recordings)
                if (!_recordings.Remove(port)) return 1;
            _sink.OnRecordStop(port, 0);
            return 0;
        }

        internal void RaiseOnOnFlashDetected(object sender, _DvoicerlibEvents_OnFlashDetectedEvent e) { }
        internal void RaiseOnOnGSMTimeout(object sender, _DvoicerlibEvents_OnGSMTimeoutEvent e) { }
        internal void RaiseOnOnGSMMessage(object sender, _DvoicerlibEvents_OnGSMMessageEvent e) { }
        internal void RaiseOnOnGSMSMSSent(object sender, _DvoicerlibEvents_OnGSMSMSSentEvent e) { }
        internal void RaiseOnOnGSMError(object sender, _DvoicerlibEvents_OnGSMErrorEvent e) { }
        internal void RaiseOnOnGSMSMSReceived(object sender, _DvoicerlibEvents_OnGSMSMSReceivedEvent e) { }
        internal void RaiseOnOnGSMReady(object sender, _DvoicerlibEvents_OnGSMReadyEvent e) { }
        internal void RaiseOnOnGSMSignalQuality(object sender, _DvoicerlibEvents_OnGSMSignalQualityEvent e) { }
        internal void RaiseOnOnGSMReturnOK(object sender, _DvoicerlibEvents_OnGSMReturnOKEvent e) { }
        internal void RaiseOnOnGSMOtherCall(object sender, _DvoicerlibEvents_OnGSMOtherCallEvent e) { }
        internal void RaiseOnOnGSMMemory(object sender, _DvoicerlibEvents_OnGSMMemoryEvent e) { }
        internal void RaiseOnOnGSMMemoryFull(object sender, _DvoicerlibEvents_OnGSMMemoryFullEvent e) { }
        internal void RaiseOnOnCallProgressTimeout(object sender, _DvoicerlibEvents_OnCallProgressTimeoutEvent e) { }
        internal void RaiseOnOnMailBoxDetected(object sender, _DvoicerlibEvents_OnMailBoxDetectedEvent e) { }
        internal void RaiseOnOnGSMSIM(object sender, _DvoicerlibEvents_OnGSMSIMEvent e) { }
        internal void RaiseOnOnGSMSMSConfirmation(object sender, _DvoicerlibEvents_OnGSMSMSConfirmationEvent e) { }
        internal void RaiseOnOnChannel(object sender, _DvoicerlibEvents_OnChannelEvent e) { }
        internal void RaiseOnOnNameID(object sender, _DvoicerlibEvents_OnNameIDEvent e) { }
        internal void RaiseOnOnText(object sender, _DvoicerlibEvents_OnTextEvent e) { }
        internal void RaiseOnOnReverseCharging(object sender, _DvoicerlibEvents_OnReverseChargingEvent e) { }
        internal void RaiseOnOnErrorNodeConfig(object sender, _DvoicerlibEvents_OnErrorNodeConfigEvent e) { }
        internal void RaiseOnOnISDNError(object sender, _DvoicerlibEvents_OnISDNErrorEvent e) { }
        internal void RaiseOnOnAfterHangUp(object sender, _DvoicerlibEvents_OnAfterHangUpEvent e) { }
        internal void RaiseOnOnAfterPickup(object sender, _DvoicerlibEvents_OnAfterPickupEvent e) { }
        internal void RaiseOnOnBusyDetected(object sender, _DvoicerlibEvents_OnBusyDetectedEvent e) { }
        internal void RaiseOnOnAfterDial(object sender, _DvoicerlibEvents_OnAfterDialEvent e) { }
        internal void RaiseOnOnRingDetected(object sender, _DvoicerlibEvents_OnRingDetectedEvent e) { }
        internal void RaiseOnOnLineReady(object sender, _DvoicerlibEvents_OnLineReadyEvent e) { }
        internal void RaiseOnOnLineOff(object sender, _DvoicerlibEvents_OnLineOffEvent e) { }
        internal void RaiseOnOnCalling(object sender, _DvoicerlibEvents_OnCallingEvent e) { }
        internal void RaiseOnOnDialToneDetected(object sender, _DvoicerlibEvents_OnDialToneDetectedEvent e) { }
        internal void RaiseOnOnDigitDetected(object sender, _DvoicerlibEvents_OnDigitDetectedEvent e) { }
        internal void RaiseOnOnAnswerDetected(object sender, _DvoicerlibEvents_OnAnswerDetectedEvent e) { }
        internal void RaiseOnOnDigitsReceived(object sender, _DvoicerlibEvents_OnDigitsReceivedEvent e) { }
        internal void RaiseOnOnFaxDetected(object sender, _DvoicerlibEvents_OnFaxDetectedEvent e) { }
        internal void RaiseOnOnAfterFlash(object sender, _DvoicerlibEvents_OnAfterFlashEvent e) { }
        internal void RaiseOnOnPlayStop(object sender, _DvoicerlibEvents_OnPlayStopEvent e) { }
        internal void RaiseOnOnE1StateChange(object sender, _DvoicerlibEvents_OnE1StateChangeEvent e) { }
        internal void RaiseOnOnE1GroupB(object sender, _DvoicerlibEvents_OnE1GroupBEvent e) { }
        internal void RaiseOnOnPlayStart(object sender, _DvoicerlibEvents_OnPlayStartEvent e) { }
        internal void RaiseOnOnMenu(object sender, _DvoicerlibEvents_OnMenuEvent e) { }
        internal void RaiseOnOnPrompt(object sender, _DvoicerlibEvents_OnPromptEvent e) { }
        internal void RaiseOnOnR2Received(object sender, _DvoicerlibEvents_OnR2ReceivedEvent e) { }
        internal void RaiseOnOnCallerID(object sender, _DvoicerlibEvents_OnCallerIDEvent e) { OnCallerID?.Invoke(sender, e); }
        internal void RaiseOnOnRecordStart(object sender, _DvoicerlibEvents_OnRecordStartEvent e) { }
        internal void RaiseOnOnRecordStop(object sender, _DvoicerlibEvents_OnRecordStopEvent e) { OnRecordStop?.Invoke(sender, e); }
        internal void RaiseOnOnRecording(object sender, _DvoicerlibEvents_OnRecordingEvent e) { }
        internal void RaiseOnOnCallStateChange(object sender, _DvoicerlibEvents_OnCallStateChangeEvent e) { }
        internal void RaiseOnOnAfterMakeCall(object sender, _DvoicerlibEvents_OnAfterMakeCallEvent e) { }
        internal void RaiseOnOnLoggerEvent(object sender, _DvoicerlibEvents_OnLoggerEventEvent e) { OnLoggerEvent?.Invoke(sender, e); }
        internal void RaiseOnOnE1Alarm(object sender, _DvoicerlibEvents_OnE1AlarmEvent e) { OnE1Alarm?.Invoke(sender, e); }
        internal void RaiseOnOnErrorDetected(object sender, _DvoicerlibEvents_OnErrorDetectedEvent e) { OnErrorDetected?.Invoke(sender, e); }
        internal void RaiseOnOnE1FramerResponse(object sender, _DvoicerlibEvents_OnE1FramerResponseEvent e) { }
        internal void RaiseOnOnAudioSignalDetected(object sender, _DvoicerlibEvents_OnAudioSignalDetectedEvent e) { }
        internal void RaiseOnOnSilenceDetected(object sender, _DvoicerlibEvents_OnSilenceDetectedEvent e) { }

        /// <summary>
        /// Plays the settings' calls and alarms in their order; a call waits for its port's input
        /// buffer.
        /// </summary>
        private void Play()
        {
            foreach (var item in _script)
            {
                if (item[0] == "alarm")
                {
                    _sink.OnE1Alarm(short.Parse(item[1]), 1, Convert.ToInt16(item[2]), 0);
                    continue;
                }
                var port = short.Parse(item[1]);
                while (!IsInputEnabled(port)) Thread.Sleep(50);
                _calls[port] = item;
                _sink.OnLoggerEvent(port, 1);
                _sink.OnLoggerEvent(port, 22);
                Thread.Sleep(TimeSpan.FromSeconds(double.Parse(item[2], System.Globalization.CultureInfo.InvariantCulture)));
                _sink.OnLoggerEvent(port, 23);
                _calls.Remove(port);
            }
        }

        private bool IsInputEnabled(short port) { lock (_inputs) return _inputs.Contains(port); }
        private short Card(short card) { return (short)(card >= 1 && card <= _cards.Count ? 0 : 1105); }
        private short Port(short port) { return (short)(GetCardNumber(port) > 0 ? 0 : 1106); }

        /// <summary>
        /// The library writes its text answers, as ANSI text, to the memory whose address the
        /// caller passes as a number.
        /// </summary>
        private static void Write(string address, string text)
        {
            var bytes = Encoding.Default.GetBytes(text + "\0");
            Marshal.Copy(bytes, 0, new IntPtr(long.Parse(address)), bytes.Length);
        }
    }
}
