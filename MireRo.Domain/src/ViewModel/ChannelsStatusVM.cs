/*
 * Holds one line's live status as plain get/set properties over private fields. It has no logic,
 * validation or shared state, so callers can fill and read it in any order.
 */
using System;

namespace MireRo.Domain.ViewModel
{
    public class ChannelsStatusVM
    {
        /// <summary>
        /// Channel, DtBegin and RecordStatus are nullable and stay null until they are assigned, so
        /// readers must handle null. ChannelID and FenbeVoID are plain ints and read 0 if they are
        /// never set.
        /// </summary>
        private string callStatus;
        private Int16? channel;
        private int channelID;
        private string channelType;
        private string channelName;
        private string contactName;
        private DateTime? dtBegin;
        private string identifier;
        private int fenbeVoID;
        private string name;
        private byte? recordStatus;

        public string CallStatus
        {
            get { return callStatus; }
            // Setters store the value as given, with no trimming, range or null check, so a null
            // or empty string passes through unchanged.
            set { callStatus = value; }
        }

        public Int16? Channel
        {
            get { return channel; }
            set { channel = value; }
        }

        public int ChannelID
        {
            get { return channelID; }
            set { channelID = value; }
        }

        public string ChannelType
        {
            get { return channelType; }
            set { channelType = value; }
        }

        public string ChannelName
        {
            get { return channelName; }
            set { channelName = value; }
        }

        public string ContactName
        {
            get { return contactName; }
            set { contactName = value; }
        }

        public DateTime? DtBegin
        {
            get { return dtBegin; }
            set { dtBegin = value; }
        }

        public string Identifier
        {
            get { return identifier; }
            set { identifier = value; }
        }

        public int FenbeVoID
        {
            get { return fenbeVoID; }
            set { fenbeVoID = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public byte? RecordStatus
        {
            get { return recordStatus; }
            set { recordStatus = value; }
        }
    }
}
