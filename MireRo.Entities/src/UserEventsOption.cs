/*
 * Holds one option of a user event, tied to a control by name and switched on or off by Active.
 */
namespace MireRo.Entities
{
    public class UserEventsOption
    {
        public int ID { get; set; }

        public int FenbeVoID { get; set; }

        public int UserEventID { get; set; }

        public string Name { get; set; }

        public string ControlName { get; set; }

        public bool Active { get; set; }
    }
}
