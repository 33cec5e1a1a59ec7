/*
 * Names one user event that belongs to a recording server, keyed by UserEventID and linked by
 * FenbeVoID. Both IDs are 0 and Name is null until set.
 */
namespace MireRo.Entities
{
    public class UserEvents
    {
        int _userEventID;
        int _fenbeVoId;
        string _name;

        public int UserEventID
        {
            get { return _userEventID; }
            set { _userEventID = value; }
        }

        public int FenbeVoID
        {
            get { return _fenbeVoId; }
            set { _fenbeVoId = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}
