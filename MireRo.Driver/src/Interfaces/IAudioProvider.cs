/*
 * Describes a device that supplies a set of audio channels, reachable by index or by enumeration,
 * together with its network settings and connection state flags. Load takes its identity, address
 * and model, and Connect opens the link under a cancellation token with optional reconnect,
 * keep-alive, retry and poll values. Its events report connection, loss, reconnection, failed
 * connects, timeouts, received packets and replies to configuration requests.
 */
using MireRo.RecUtils;
using MireRo.ServerUtil.Enumeradores;
using System;
using System.Collections.Generic;
using System.Threading;

namespace MireRo.Driver.Interfaces

{

    public interface IAudioProvider : IEnumerable<IAudioChannel>
    {

        IAudioChannel this[int index] { get; }
        int ChannelCount { get; }
        int FenbeVoID { get; }
        int ProviderID { get; }
        string IP { get; }
        int Port { get; }
        AudioProviderModel Model { get; }
        string Mask { get; }
        string Gateway { get; }
        string Mac { get; }
        string Name { get; }
        Int16 LeastTimeCall { get; }
        Int16 LeastTimeCallForSI { get; }
        Int16 TimeTriesReconnect { get; }
        bool ConnectOrReconnect { get; set; }
        bool Active { get; set; }
        bool IsLostConnection { get; set; }
        bool LostConnectionMessageShown { get; set; }
        bool IsToShowMessageConnected { get; set; }
        bool IsLostConnectionEmailSent { get; set; }
        DateTime DtLastPackgeReceived { get; set; }

        event AudioProviderEventHandler OnConnected;
        event AudioProviderEventHandler OnDisconnected;
        event AudioProviderEventHandler OnReconnect;
        event AudioProviderEventHandler OnLostConnection;
        event AudioProviderEventHandler OnCantConnect;
        event AudioProviderConfigEventHandler OnResponseRequest;
        event AudioProviderEventHandler OnTimeOut;
        event MessageEventHandler OnMessage;
        event AudioProviderEventHandler OnPacketReceived;


        void Connect(string ip, int port, CancellationToken token, int timeToTryReconnect = 60, uint keepAliveIntervalValue = 0, uint retryIntervalValue = 0, int pollMicroSencondsValue = 0);

        void ConnectTest(string ip, int port, CancellationToken token, object mGRequestCommands = null, List<byte> requestData = null);

        void ReloadChannels();
        void Load(int fenbeVoID, int providerID, string ip, int port, string name, AudioProviderModel model, string mask, string gateway, string mac, int binaWaitTime);
        void RegisterMGRequestListener(IProviderConfig provider);
        void UpdateAppConfig(object sender, EventArgs e);
        void UpdateChannelConfig();
        /// <summary>
        /// Hides the inherited IEnumerable&lt;IAudioChannel&gt;.GetEnumerator, so calls through an
        /// IAudioProvider reference bind here. One public method with this signature satisfies both
        /// members.
        /// </summary>
        new IEnumerator<IAudioChannel> GetEnumerator();
    }
}
