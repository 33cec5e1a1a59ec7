/*
 * Event data carrying a channel number and an optional DTMF string, which is trimmed on
 * construction while null stays null.
 */
using System;

namespace MireRo.Driver
{
    public class ChannelEventArgs : EventArgs
    {
        public string Dtmf { get; private set; }
        public int Channel { get; private set; }

        public ChannelEventArgs(int channel, string dtmf = null)
        {
            Dtmf = dtmf == null ? dtmf : dtmf.Trim();
            Channel = channel;
        }

        public ChannelEventArgs() { }
    }
}
