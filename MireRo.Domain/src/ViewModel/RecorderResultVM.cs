/*
 * One call as the pages list it.
 */
using System;

namespace MireRo.Domain.ViewModel
{
    public class RecorderResultVM
    {
        /// <summary>
        /// CallId and CtiID are long here, while the tables use int ids.
        /// </summary>
        public long CallId { get; set; }
        public string ChannelName { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// Date is a DateTime, but Hour and Duration are strings, so their format is set wherever
        /// the record is filled.
        /// </summary>
        public string Hour { get; set; }
        public string CallType { get; set; }
        public string Number { get; set; }
        public string Observation { get; set; }
        public string Duration { get; set; }
        public string ProviderName { get; set; }
        public string FileName { get; set; }
        public long Total { get; set; }
        public bool IsCallData { get; set; }
        public long CtiID { get; set; }
    }
}
