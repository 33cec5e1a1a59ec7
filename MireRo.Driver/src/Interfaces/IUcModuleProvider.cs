/*
 * Describes a UI control for one provider module that holds its model and network settings, takes
 * per-channel status updates and a connection status flag, and raises events when its focus
 * changes or a connection is requested.
 */
using MireRo.ServerUtil.Enumeradores;
using System;

namespace MireRo.Driver.Interfaces
{
    public interface IUcModuleProvider
    {
        AudioProviderModel ModuleModel { get; set; }
        int ProviderID { get; set; }
        int Port { get; set; }
        string Mask { get; set; }
        string Gateway { get; set; }
        string Mac { get; set; }
        String IP { get; set; }

        event UcAudioProviderEventHandler OnFocusChanged;
        event EventHandler OnRequestConnection;
        /// <summary>
        /// label and dtmf default to "-" when omitted.
        /// </summary>
        void UpdateChannel(int channel, ChannelStatus status, String label = "-", String dtmf = "-");
        void SetConnectionStatus(bool status);
        bool GetConnectionStatus();
        void SetFocus(bool active);
        bool GetFocus();
    }
}
