/*
 * Keeps one channel's identity and per-call data in plain settable properties over private fields,
 * with no checks or locking. The identity values (ID, card, port, channel, name) survive across
 * calls, while ResetPropertiesForNewCall clears only the call-specific ones. Nothing else clears
 * them, so without a reset a new call keeps the last call's caller, file path and times.
 */
using System;

namespace MireRo.E1.BrabevanLib
{
    class E1Channel:IE1Channel
    {
         #region IE1Channel Members

        private int _ID = 0;
        private short _CardNumber = 0;
        private short _ChannelPort = 0;
        private short _Channel = 0;
        private string _ChannelName = null;
        /// <summary>
        /// Starts as null, but a reset sets empty string, so readers must treat both null and empty
        /// as no caller.
        /// </summary>
        private string _CallerID = null;
        /// <summary>
        /// Starts at 0, yet a reset gives -1, so 0 and -1 both mean no call type was set.
        /// </summary>
        private short _CallType = 0;
        private string _AudioFilepath = null;

        /// <summary>
        /// DateTime.MinValue marks a time not yet set, both at start and after a reset.
        /// </summary>
        private DateTime _CallBeginDate = DateTime.MinValue;
        private DateTime _CallEndDate = DateTime.MinValue;
        private DateTime _BinaDate = DateTime.MinValue;

        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        public short CardNumber
        {
            get { return _CardNumber; }
            set { _CardNumber = value; }
        }
        public short ChannelPort
        {
            get { return _ChannelPort; }
            set { _ChannelPort = value; }
        }
        public short Channel
        {
            get { return _Channel; }
            set { _Channel = value; }
        }
        public string ChannelName
        {
            get { return _ChannelName; }
            set { _ChannelName = value; }
        }

        public string CallerID
        {
            get { return _CallerID; }
            set { _CallerID = value; }
        }
        public short CallType
        {
            get { return _CallType; }
            set { _CallType = value; }
        }
        public string AudioFilepath
        {
            get { return _AudioFilepath; }
            set { _AudioFilepath = value; }
        }
        public DateTime CallBeginDate
        {
            get { return _CallBeginDate; }
            set { _CallBeginDate = value; }
        }
        public DateTime CallEndDate
        {
            get { return _CallEndDate; }
            set { _CallEndDate = value; }
        }
        public DateTime BinaDate
        {
            get { return _BinaDate; }
            set { _BinaDate = value; }
        }

        /// <summary>
        /// ID, CardNumber, ChannelPort, Channel and ChannelName are left untouched.
        /// </summary>
        public void ResetPropertiesForNewCall()
        {
            CallerID = string.Empty;
            CallType = -1;
            AudioFilepath = string.Empty;
            CallBeginDate = DateTime.MinValue;
            CallEndDate = DateTime.MinValue;
            BinaDate = DateTime.MinValue;
        }

        #endregion      
    }
}
