/*
 * Maps one trunk, given by TrunkID, TrunkType and TrunkName, to an integer ChannelID within the
 * import identified by ImportID. The type is declared in the MireRo.Entities namespace, so users
 * of it import that namespace.
 */
namespace MireRo.Entities
{
    public class CtiImportTrunksToChannels
    {
        int _id;
        int _importID;
        int _channelID;
        /// <summary>
        /// TrunkID is a string while ChannelID is an int, so trunk keys are not limited to numbers.
        /// </summary>
        string _trunkID;
        string _trunkType;
        string _trunkName;

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public int ImportID
        {
            get { return _importID; }
            set { _importID = value; }
        }

        public int ChannelID
        {
            get { return _channelID; }
            set { _channelID = value; }
        }

        public string TrunkID
        {
            get { return _trunkID; }
            set { _trunkID = value; }
        }

        public string TrunkType
        {
            get { return _trunkType; }
            set { _trunkType = value; }
        }

        public string TrunkName
        {
            get { return _trunkName; }
            set { _trunkName = value; }
        }
    }
}
