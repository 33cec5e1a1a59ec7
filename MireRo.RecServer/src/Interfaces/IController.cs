/*
 * Declares the recording controller contract: state flags, the audio provider list, events for
 * calls, DTMF, status and messages, and operations for recording, provider connections, MP3
 * conversion, normalizing, mail notices and a socket listener.
 */
using System.Collections.Generic;
using MireRo.Driver;
using MireRo.Driver.Interfaces;
using MireRo.RecUtils;

namespace MireRo.RecServer.Interfaces
{
    public interface IController
    {
        //atributos

        bool IsRecording { get; }
        bool IsStoppingRecording { get; }
        
        bool HasNewProvider { set; get; }
        bool IsDriveFail { set; get; } 

        /// <summary>
        /// Write-only, so code holding only this interface cannot read the path back.
        /// </summary>
        string AudioFilesBasePath { set; }

        List<IAudioProvider> ProvidersList { get; }

        int _ClickManualConnect { set;get;} 
        int _ClickManualDisconnect { set; get; }
        //eventos
        event SimpleEventHandler OnCall;
        event ChannelDtmfEventHandler OnDtmf;
        /// <summary>
        /// Uses the DTMF delegate type, so status handlers receive the same arguments as DTMF
        /// handlers.
        /// </summary>
        event ChannelDtmfEventHandler OnStatusChanged;
        event MessageEventHandler OnMessage;

        //métodos
        void BeginRecord(int providerId = -1);
        void EndRecord(int providerId = -1);

        bool IsProviderConnected(int providerId);

        void CancelConnection(int providerId);

        void LoadNewProviders();

        /// <summary>
        /// Omitting the argument passes false for normalize.
        /// </summary>
        void StartConvertingToMp3(bool normalize = false);

        void CancelConvertingToMp3();

        void StartNormalizing();

        void CancelNormalize();

        void SendMailRecAutomatic();

        void SendMailRecManual();

        void SendMailReconnect(IAudioProvider provider);

        void SendMailLostConnect();

        void SendMailStopConnect();

        void RecOnAutomaticSendMail();

        int RecOffSendMail();

        void RecOnManualSendMail();

        void LostConnectSendMail();

        void CantConnectSendMail(IAudioProvider provider);

        void SleeptoSendMail();

        void ClickManualConnect();

        void ClickManualDisconnect();

        void SendMailClose();

        /// <summary>
        /// Has both accessors, so callers can read or assign the Email object through this
        /// interface.
        /// </summary>
        Email SendGet { get; set; }

        void channels_StatusClient();
        int FreeSpace();
        /// <summary>
        /// Called without an argument, onlyOnesNotLoaded is false.
        /// </summary>
        void LoadProvidersList(bool onlyOnesNotLoaded = false);
        void Reload(IAudioProvider provider);
        void StartSocket(int port);
        void StopSocket();
        void ProviderFrozen();
    }
}
