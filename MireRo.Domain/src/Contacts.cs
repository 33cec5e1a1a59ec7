/*
 * Plain records for the Contacts, Providers and CtiCalls tables, with the columns Installer creates.
 */
using System;

namespace MireRo.Domain
{
    /// <summary>
    /// FenbeVoID appears in all three records next to each record's own id.
    /// </summary>
    public class Contacts
    {
        public int FenbeVoID { get; set; }
        public int ContactID { get; set; }
        public string Name { get; set; }
        public string Number { get; set; }
    }

    public class Providers
    {
        public int FenbeVoID { get; set; }
        public int ProviderID { get; set; }
        /// <summary>
        /// Provider is a nullable byte, but Active at 119 is not nullable and holds 0 until it is
        /// set.
        /// </summary>
        public Nullable<byte> Provider { get; set; }
        public string Name { get; set; }
        public string Model { get; set; }
        public string Protocol { get; set; }
        public string IP { get; set; }
        public Nullable<int> Port { get; set; }
        public byte Active { get; set; }
        public Nullable<System.DateTime> Date { get; set; }
        public string Mask { get; set; }
        public string Gateway { get; set; }
        public string Mac { get; set; }
    }

    public class CtiCalls
    {
        public int FenbeVoID { get; set; }
        public int ID { get; set; }
        /// <summary>
        /// CallID and TicketID are nullable, so a CtiCalls row may lack either link.
        /// </summary>
        public Nullable<int> CallID { get; set; }
        public Nullable<int> TicketID { get; set; }
        public string Extension { get; set; }
        public string Name { get; set; }
        public string DialledNumber { get; set; }
        public Nullable<System.DateTime> CallDateTime { get; set; }
        /// <summary>
        /// Duration maps to a nullable TimeSpan and CallType to a nullable short, so readers must
        /// handle null for both.
        /// </summary>
        public Nullable<TimeSpan> Duration { get; set; }
        public Nullable<short> CallType { get; set; }
        public string Note { get; set; }
    }
}
