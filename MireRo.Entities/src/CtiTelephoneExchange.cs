/*
 * Describes a telephone exchange; its constructor gives a new instance ID -1, empty strings
 * instead of null, and fixed defaults of 30 and 15 for the two ticket settings.
 */
namespace MireRo.Entities
{
    public class CtiTelephoneExchange
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Manufacturer { get; set; }
        public string Model { get; set; }
        public int MaxTicketDurationMargin { get; set; }
        public int TicketDurationRate { get; set; }

        public CtiTelephoneExchange()
        {
            this.ID = -1;
            this.Name = string.Empty;
            this.Manufacturer = string.Empty;
            this.Model = string.Empty;
            this.MaxTicketDurationMargin = 30;
            this.TicketDurationRate = 15;
        }
    }
}
