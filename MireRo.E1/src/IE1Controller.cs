/*
 * Declares the application-facing controller for E1 recording, exposing connection and recording
 * state and configuration, with methods to load card info, read and save providers and channels,
 * start and stop cards and recording, and save configuration.
 */
namespace MireRo.E1
{
    using System.Collections.Generic;
    using MireRo.Entities;
    using MireRo.E1.BrabevanLib;
    using MireRo.RecUtils;

    public interface IE1Controller
    {
        bool E1CardsConnected { get; }
        bool IsRecording { get; }
        int RecordMinimumTime { get; }
        bool E1AlarmEnabled { get; set; }
        bool StartRecordWhenAppOpens { get; set; }
        string AudiosBasePath { get; set; }
        /// <summary>
        /// Unlike the access layer, which uses BrabevanLibAL.RecordFormat, the controller takes the
        /// format as a string here and in SetRecordFormat.
        /// </summary>
        string AudioRecordFormat { get; set; }

        event E1ChannelsEventHandler OnChannelsReady;
        /// <summary>
        /// This is the RecUtils CommandEventHandler, not the one declared in this namespace.
        /// </summary>
        event MireRo.RecUtils.CommandEventHandler OnMessage;
        event SimpleEventHandler OnCall;

        void LoadCardsInfo();
        IList<Provider> GetE1Providers();
        IList<Channel> GetE1Channels();
        string GetE1Protocol(short card);
        void StartE1Cards();
        void StopE1Cards();
        void StartRecording();
        void StopRecording();
        void SaveE1Providers(IList<Provider> providers, IList<Channel> channels);
        void SaveE1Config();
        void SetRecordFormat(string format);
        void SetAudiosBasePath(string path);
    }
}
