/*
 * Declares an empty event argument type and the callback signatures that audio providers, their
 * channels and provider user controls use for their events. Several handlers take an optional byte
 * buffer or byte list that defaults to null, so subscribers must cope with a missing payload.
 */
using MireRo.Driver.Interfaces;
using MireRo.ServerUtil.Enumeradores;
using System;
using System.Collections.Generic;

namespace MireRo.Driver
{
    public class AudioProviderEventArgs : EventArgs
    {
        public AudioProviderEventArgs() { }
    }
    public delegate void AudioProviderConfigEventHandler(MGRequestCommands request, List<byte> data = null);
    public delegate void AudioProviderEventHandler(IAudioProvider provider, object parameter = null);

    public delegate void ChannelConnectedEventHandler(IAudioChannel channel);
    public delegate void ChannelDataEventHandler(IAudioChannel channel, byte[] buffer);
    public delegate void ChannelDisconnectedEventHandler(IAudioChannel channel, byte[] buffer = null);
    public delegate void ChannelDtmfEventHandler(IAudioChannel channel, List<byte> parameter = null);
    public delegate void ChannelStatusEventHandler(IAudioChannel channel);

    public delegate void UcAudioProviderEventHandler(IUcAudioProvider userControl);
}
