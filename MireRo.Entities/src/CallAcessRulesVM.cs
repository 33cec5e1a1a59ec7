/*
 * Holds one call as the access rules let a user see it: provider, channel, times, type, DTMF
 * digits, note and audio file, as settable properties plus one read-only alias.
 */
using System;

namespace MireRo.Entities
{
    /// <summary>
    /// A call as the access rules let a user see it (ufn_CallAccessRules).
    /// </summary>
    public class CallAcessRulesVM
    {
        public int CallId { get; set; }
        public int FenbeVoID { get; set; }
        public int FilialCallID { get; set; }
        public string ProviderName { get; set; }
        public string ChannelName { get; set; }
        public int ChannelID { get; set; }
        public DateTime Time { get; set; }
        /// <summary>
        /// Declared dynamic, so it holds whatever type was assigned, and member access on it is
        /// checked only at run time.
        /// </summary>
        public dynamic Duration { get; set; }
        public string CallType { get; set; }
        public int COutgoing { get; set; }
        public DateTime DtBegin { get; set; }
        public DateTime DtEnd { get; set; }
        public DateTime DtDtmf { get; set; }
        public string Dtmf { get; set; }
        /// <summary>
        /// Has no setter of its own and always returns the current Dtmf.
        /// </summary>
        public string Number { get { return Dtmf; } }
        public string Note { get; set; }
        public string FileName { get; set; }
        public int Channel { get; set; }
        public int UserID { get; set; }
        public bool IsCallData { get; set; }
        public int CtiID { get; set; }
        public int Total { get; set; }
    }
}
