/*
 * Links a call to an imported ticket through CallID and TicketID. It copies the ticket's
 * extension, number, time, duration and type, and adds a Name and a Note.
 */
using System;

namespace MireRo.Entities
{
    public class CtiCall
    {
        public int FenbeVoID { get; set; }

        public int ID { get; set; }

        public int CallID { get; set; }

        public int TicketID { get; set; }

        public string Extension { get; set; }

        public string Name { get; set; }

        public string DialledNumber { get; set; }

        public DateTime CallDateTime { get; set; }

        public TimeSpan Duration { get; set; }

        public string CallType { get; set; }

        public string Note { get; set; }
    }
}
