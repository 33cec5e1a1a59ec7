/*
 * Stands in for the MG4C board on one driver connection: its four channels' control state, the
 * answers to the driver's requests and the audio it streams. Written from MireRo.Driver's
 * Driver/MG4C.cs (what it sends and how it reads the replies), EnumPack.cs and
 * Driver/Constants/PCTPacket.cs, PCOPacket.cs, DPAPacket.cs; it shares no code with them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace MG4CDevice
{
    class Call
    {
        public int Channel;
        public double Seconds;
        public string File;
        public byte[] Audio;
    }

    class Board
    {
        // PCO GetVersion reply, read by FirmwareVersion as model;state;V<version>;dd/MM/yyyy. Version 2.20 has call ids,
        // line debounce and the long status reply; a date after 24/03/2011 gives variable-size audio records.
        const string FirmwareText = "MG4C;STUB;V2.20;01/01/2020";
        const int BytesPerMs = 8;    // 8 kHz, one byte a sample
        const int TickMs = 20;       // about 160 bytes a channel in each audio packet
        const int GapMs = 5000;      // idle time between two calls on one channel, above the driver's SecsBetweenCalls x 100 ms

        // PCTPacket functions.
        const byte AutRecordStart = 0x40, AutRecordStop = 0x41, GetChannelStatus = 0x80, SetChannelEnable = 0xC0,
            SetChannelDisable = 0xC1, SetBinaMode = 0xC4, SetIntensitySignalRecordingConfig = 0xD1, SetLineDebounce = 0xD2,
            SetSendDisableIntensity = 0xF0;
        const byte GetVersion = 0x83;   // PCOPacket

        class Playing
        {
            public Call Call;
            public long Start;
            public int Sent;
        }

        readonly Stream _net;
        readonly Queue<Call>[] _calls;
        readonly object _lock = new object();
        readonly byte[] _ctr = new byte[4];       // bit 0 enabled, bit 4 recording
        readonly byte[] _callId = new byte[4];
        readonly byte[] _binaMode = new byte[4];
        readonly byte[] _binaGain = new byte[4];
        readonly Playing[] _playing = new Playing[4];
        volatile bool _ready;
        volatile bool _open = true;

        public Board(Stream net, Queue<Call>[] calls)
        {
            _net = net;
            _calls = calls;
        }

        // Reads the driver's TCP packets until it closes, answering each PCT/PCO packet inside them.
        public void Run()
        {
            var streamer = new Thread(Stream) { IsBackground = true };
            streamer.Start();
            try
            {
                var buffer = new List<byte>();
                var chunk = new byte[4096];
                int n;
                while ((n = _net.Read(chunk, 0, chunk.Length)) > 0)
                {
                    for (int i = 0; i < n; i++) buffer.Add(chunk[i]);
                    while (true)
                    {
                        int used = Frame.Parse(buffer, Frame.TcpStart, out byte function, out byte[] data);
                        if (used == 0) break;
                        if (used < 0) { buffer.RemoveAt(0); continue; }
                        buffer.RemoveRange(0, used);
                        if (function != Frame.TcpFromDriver) continue;
                        foreach (var dpa in Frame.Split(data, Frame.DpaStart))
                            foreach (var cmd in Frame.Split(dpa.Value, Frame.CmdStart))
                                Answer(dpa.Key, cmd.Key, cmd.Value);
                    }
                }
            }
            finally
            {
                _open = false;
                streamer.Join();
            }
        }

        void Send(byte dpaFunction, byte function, byte[] data)
        {
            Write(Frame.ToDriver(dpaFunction, Frame.Build(Frame.CmdStart, function, data)));
        }

        void Write(byte[] packet)
        {
            _net.Write(packet, 0, packet.Length);
        }

        void Answer(byte dpaFunction, byte function, byte[] d)
        {
            lock (_lock)
            {
                if (dpaFunction == Frame.DpaConfigIn && function == GetVersion)
                {
                    Send(Frame.DpaConfig, function, Encoding.ASCII.GetBytes(FirmwareText));
                    return;
                }
                int ch = d.Length > 0 ? d[0] : -1;
                bool channel = ch >= 0 && ch < 4;
                if (dpaFunction == Frame.DpaControlIn)
                {
                    switch (function)
                    {
                        case GetChannelStatus when channel:
                            _ready = true;
                            Send(Frame.DpaControl, function, Status(ch));
                            return;
                        case SetChannelEnable when channel:
                        case SetChannelDisable when channel:
                            _ctr[ch] = (byte)(function == SetChannelEnable ? _ctr[ch] | 0x01 : _ctr[ch] & ~0x01);
                            Send(Frame.DpaControl, function, new[] { (byte)ch });
                            return;
                        case SetBinaMode when channel && d.Length >= 3:
                            _binaMode[ch] = d[1];
                            _binaGain[ch] = d[2];
                            Send(Frame.DpaControl, function, new[] { (byte)ch });
                            return;
                        case SetIntensitySignalRecordingConfig when channel:
                        case SetSendDisableIntensity when channel:
                            Send(Frame.DpaControl, function, new[] { (byte)ch });
                            return;
                        case SetLineDebounce:
                            Send(Frame.DpaControl, function, d);
                            return;
                        case AutRecordStart:
                        case AutRecordStop:
                            Program.Log(string.Format("driver acknowledged {0}", function == AutRecordStart ? "record start" : "record stop"));
                            return;
                    }
                }
                Program.Log(string.Format("not answered: DPA 0x{0:X2} function 0x{1:X2} data {2}", dpaFunction, function, BitConverter.ToString(d)));
            }
        }

        // PCTPacket TxGetChannelStatus: channel, CTR, IO, ADC, DTMF length, hook mode, control state, bina mode, bina gain.
        // A busy line shows CTR bit 4 (recording), IO 0x01 (line present, off hook) and control bit 5 (line debounce
        // active, MG4C.cs closes a call it sees clear); an idle one IO 0x03 (line present, on hook).
        byte[] Status(int ch)
        {
            bool busy = _playing[ch] != null;
            return new byte[] { (byte)ch, (byte)(_ctr[ch] | (busy ? 0x10 : 0)), (byte)(busy ? 0x01 : 0x03), 0, 0, 0, (byte)(busy ? 0x20 : 0), _binaMode[ch], _binaGain[ch] };
        }

        // Every TickMs once the driver polls status, one DPA TxBuffer packet for the four channels (DPAPacket,
        // MG4C.DpaTxBuffer): record count, packet id (big endian), then per channel: channel, status (1 call, 2 idle),
        // call id, length, audio. Calls start after the first packet, so the driver has seen each channel's idle call id
        // before the new one (MG4C.cs continues the old call when the id does not change).
        void Stream()
        {
            var clock = Stopwatch.StartNew();
            var nextStart = new long[4];
            int packetId = 0;
            try
            {
                while (_open)
                {
                    Thread.Sleep(TickMs);
                    if (!_ready) continue;
                    lock (_lock)
                    {
                        long now = clock.ElapsedMilliseconds;
                        var packet = new List<byte> { 4, (byte)(packetId >> 24), (byte)(packetId >> 16), (byte)(packetId >> 8), (byte)packetId };
                        var ended = new List<int>();
                        for (int ch = 0; ch < 4; ch++)
                        {
                            var p = _playing[ch];
                            if (p == null && packetId > 0 && now >= nextStart[ch] && _calls[ch].Count > 0)
                            {
                                p = _playing[ch] = new Playing { Call = _calls[ch].Dequeue(), Start = now };
                                _callId[ch]++;
                                Send(Frame.DpaControl, AutRecordStart, new[] { (byte)ch });
                                Program.Log(string.Format("channel {0} busy: call id {1}, {2} s, {3}", ch, _callId[ch], p.Call.Seconds, p.Call.File));
                            }
                            byte status = 2;
                            int count = 0;
                            if (p != null)
                            {
                                long ms = (long)(p.Call.Seconds * 1000);
                                long elapsed = now - p.Start;
                                int due = (int)Math.Min(p.Call.Audio.Length, Math.Min(elapsed, ms) * BytesPerMs);
                                if (elapsed >= ms && p.Sent >= due)
                                {
                                    _playing[ch] = null;
                                    nextStart[ch] = now + GapMs;
                                    ended.Add(ch);
                                    Program.Log(string.Format("channel {0} idle: call id {1}, {2} bytes in {3} ms", ch, _callId[ch], p.Sent, elapsed));
                                }
                                else
                                {
                                    status = 1;
                                    count = Math.Min(255, due - p.Sent);
                                }
                            }
                            packet.AddRange(new[] { (byte)ch, status, _callId[ch], (byte)count });
                            for (int i = 0; i < count; i++) packet.Add(p.Call.Audio[p.Sent + i]);
                            if (p != null) p.Sent += count;
                        }
                        Write(Frame.ToDriver(Frame.DpaAudio, packet.ToArray()));
                        packetId++;
                        foreach (int ch in ended) Send(Frame.DpaControl, AutRecordStop, new[] { (byte)ch });
                    }
                }
            }
            catch (IOException)
            {
                _open = false;
                _net.Close();
            }
        }
    }
}
