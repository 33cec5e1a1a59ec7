/*
 * Describes one audio channel of a provider: its identity, its settings (gain, silence time, noise
 * level, display and recording options) and its live call state with DTMF, connection and
 * disconnection dates. Provider events are passed in through CallEvent as ChannelEvents values
 * with optional buffer, tag and text. The channel exposes events for data, connect, disconnect,
 * status change and DTMF. Call records are referred to by file path through InsertCall and
 * UpdateCall.
 */
using MireRo.Entities;
using MireRo.ServerUtil.Enumeradores;
using System;
using System.Collections.Generic;

namespace MireRo.Driver.Interfaces
{

    public interface IAudioChannel
    {
        IAudioProvider Provider { get; }
        int FenbeVoID { get; }
        int ChannelNumber { get; }
        int ChannelID { get; }
        int Index { get; }
        string Name { get; }
        string Number { get; }
        bool Enabled { get; }
        List<byte> Dtmf { get; }
        bool Connected { get; set; }
        CallType CallType { get; }
        bool NewCall { get; set; }
        bool ShowNameOrNumber { get; }
        Int16 SecsBetweenCalls { get; }
        Channel.BinaModeOptions BinaMode { get; }
        bool IntensitySignalRecordingEnabled { get; }
        int TimeSilence { get; }
        int NoiseLevel { get; }
        decimal RxGainLevel { get; }
        ChannelStatus Status { get; }
        DateTime DtmfDate { get; set; }
        DateTime ConnectionDate { get; }
        DateTime DisconnectionDate { get; set; }

        void InsertCall(string filepath);

        void UpdateCall(string filepath);

        /// <summary>
        /// Every parameter has a default: enabled is true, binaMode is disabled, timeSilence and
        /// identityLevel are -1 and rxGainLevel is 0. Callers should pass each value they mean to
        /// keep rather than rely on what an implementation does with these defaults.
        /// </summary>
        void UpdateChannel(
                                string name = null,
                                string number = null,
                                bool showNameOrNumber = false,
                                Int16 secsBetweenCalls = 0,
                                bool enabled = true,
                                Channel.BinaModeOptions binaMode = Channel.BinaModeOptions.binaMode_Disabled,
                                bool intensitySignalEnabled = false,
                                int timeSilence = -1,
                                int identityLevel = -1,
                                decimal rxGainLevel = 0);

        void UpdateConfig(AppConfig appConfig = null);

        void CallEvent(ChannelEvents providerEvent, byte[] buffer = null, List<byte> tag = null, string text = "", bool estaForaDoGancho = false);
        /// <summary>
        /// Takes forceUpdate as its second argument. The other parameters are optional and a bool
        /// does not convert to byte[], so a call such as CallEvent(evt, true) binds to this
        /// overload rather than the one above.
        /// </summary>
        void CallEvent(ChannelEvents providerEvent, bool forceUpdate, byte[] buffer = null, List<byte> tag = null, string text = "", bool estaForaDoGancho = false);
        void CallEventUpdateStatus(ChannelStatus status);
        void Close();

        event ChannelDataEventHandler OnData;
        event ChannelConnectedEventHandler OnConnect;
        event ChannelDisconnectedEventHandler OnDisconnect;
        event ChannelStatusEventHandler OnStatusChanged;
        event ChannelDtmfEventHandler OnDtmf;
    }
}
