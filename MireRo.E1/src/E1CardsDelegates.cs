/*
 * Delegate types for E1 card events, whose handlers receive a count of connected cards, one
 * IE1Channel, a list of channels, a short channel number, or an event type with an untyped
 * parameter.
 */
namespace MireRo.E1
{
    using System.Collections.Generic;
    using MireRo.RecUtils;

    /// <summary>
    /// The event type comes from BrabevanLibAL.EventsType.
    /// </summary>
    public delegate void CommandEventHandler(BrabevanLib.BrabevanLibAL.EventsType type, object parameter);

    public delegate void E1CardsEventHandler(short e1CardsConnected);

    public delegate void E1CallEventHandler(IE1Channel e1Channel);

    public delegate void E1CallBeginEventHandler(IE1Channel e1Channel);

    public delegate void E1CallEndEventHandler(short channel);

    public delegate void E1ChannelEventHandler(IE1Channel e1Channel);

    public delegate void E1ChannelsEventHandler(IList<IE1Channel> e1Channels);
}
