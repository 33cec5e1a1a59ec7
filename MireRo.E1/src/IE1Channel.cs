/*
 * Describes one E1 channel's location (card, port, channel number, name) together with its current
 * call's caller ID, call type, audio file path and timestamps, with ResetPropertiesForNewCall as
 * its only method.
 */
namespace MireRo.E1
{
    using System;

    public interface IE1Channel
    {
        int ID { get; set; }
        short CardNumber { get; set; }
        short ChannelPort { get; set; }
        short Channel { get; set; }
        string ChannelName { get; set; }
        string CallerID { get; set; }
        short CallType { get; set; }
        string AudioFilepath { get; set; }
        DateTime CallBeginDate { get; set; }
        DateTime CallEndDate { get; set; }
        DateTime BinaDate { get; set; }

        void ResetPropertiesForNewCall();
    }
}
