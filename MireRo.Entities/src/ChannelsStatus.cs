/*
 * Snapshot of one channel; CallStatus is a plain int whose allowed values are not defined here.
 */
using System;

namespace MireRo.Entities
{
    public class ChannelsStatus
    {
        public int ChannelID { get; set; }
        public int CallStatus { get; set; }
        public string Name { get; set; }
        public DateTime DtBegin { get; set; }
        public string Identifier { get; set; }
    }
}
