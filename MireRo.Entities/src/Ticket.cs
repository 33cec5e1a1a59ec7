/*
 * Holds one call record read from the phone exchange. It keeps the extension, the number dialled,
 * the start time, the duration, the call type and trunk, the file it came from, the new file name
 * and when it was imported.
 */
using System;

namespace MireRo.Entities
{
    public class Ticket
    {
        public int ID { get; set; }

        public string Extension { get; set; }

        public string DialledNumber { get; set; }

        public DateTime CallDateTime { get; set; }

        public TimeSpan Duration { get; set; }

        public string CallType { get; set; }

        public string TrunkID { get; set; }

        public string TrunkType { get; set; }

        public string TicketSourceFile { get; set; }

        public string NewNameTicketFile { get; set; }

        public DateTime DtImported { get; set; }
    }
}
