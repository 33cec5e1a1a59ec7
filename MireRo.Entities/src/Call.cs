/*
 * Describes one recorded call, with Duration computed from its two timestamps rather than stored.
 */
using System;

namespace MireRo.Entities
{
    public class Call
    {
        public int FenbeVoID { get; set; }
        public int CallID { get; set; }
        public int ChannelID { get; set; }
        public int FilialCallID { get; set; }
        public int ChannelNumber { get; set; }
        public string ChannelName { get; set; }
        public string ProviderName { get; set; }
        public string Identifier { get; set; }
        public string CallType { get; set; }
        public string Note { get; set; }
        public string FilePath { get; set; }
        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }
        public DateTime DtmfDate { get; set; }
        public bool Completed { get; set; }
        /// <summary>
        /// Recomputed on every read from EndDate minus BeginDate: for BeginDate 10:00:00 and
        /// EndDate 10:02:30 it returns 00:02:30, and if EndDate is still DateTime.MinValue the
        /// result is negative.
        /// </summary>
        public TimeSpan Duration
        {
            get{return this.EndDate.Subtract(this.BeginDate);}
        }
        public bool Normalized { get; set; }
        public string Bina { get; set; }
    }
}
