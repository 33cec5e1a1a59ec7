/*
 * Holds one per-channel transmit buffer entry with a 32768-byte data array. CallID starts at -1
 * and every other field starts at zero.
 */
using MireRo.Driver.Constants;


namespace MireRo.Driver.Packages
{
    public class DpaTxBufferData
    {
        #region Business
        // Public
        public byte Channel;
        public int PacketID;
        public byte Status;
        public int DataLength;
        public byte[] Data;
        public int CallID;

        public DpaTxBufferData()
        {
            Channel = 0;
            PacketID = 0x00000000;
            Status = 0;
            CallID = -1;
            DataLength = 0;
            Data = new byte[32768];
        }
        #endregion
    }
}
