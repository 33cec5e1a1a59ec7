/*
 * Declares the contract for a layer over E1 telephony cards, generic in the type of EventType. It
 * connects and disconnects the cards, reports card and port counts, and starts and stops recording
 * in a chosen format under a base path. It raises events for card connection, call progress,
 * channel readiness, messages, errors and record stops.
 */
namespace MireRo.E1.BrabevanLib
{
    using System.Collections.Generic;
    using MireRo.Entities;

    public interface IE1CardsAccessLayer<T>
    {
        T EventType { get; set; }
        string AudiosBasePath { get; set; }
        BrabevanLibAL.RecordFormat AudioRecordFormat { get; set; }

        bool E1CardsConnected { get; }
        short E1TotalCards { get; }
        short E1TotalPorts { get; }
        bool IsRecording { get; }

        event E1CardsEventHandler OnCardsConnected;
        event E1CallEventHandler OnCallBegins;
        event E1CallEventHandler OnCallEnds;
        event E1CallEventHandler OnCalling;
        event E1CallEventHandler OnEndCalling;
        event E1CallEventHandler OnChannelBusy;
        event E1ChannelsEventHandler OnChannelsReady;
        event CommandEventHandler OnMessage;
        event CommandEventHandler OnError;
        /// <summary>
        /// Unlike the call events, which pass an IE1Channel, this handler type gets only a short
        /// channel number.
        /// </summary>
        event E1CallEndEventHandler OnRecordStop;

        bool ConnectE1Cards();
        void DisconnectE1Cards();
        void SetAlarmModeToAutomatic();
        void SetAlarmModeToManual();
        void SetRecordFormat(BrabevanLibAL.RecordFormat format);
        void StartRecording();
        void StopRecording();
        IDictionary<int, string> GetDevicesInfo();
        void UpdateChannels(IList<Channel> channels);
        string GetE1Protocol(short card);
        void SetE1Protocol(short card, string protocol);
    }
}
