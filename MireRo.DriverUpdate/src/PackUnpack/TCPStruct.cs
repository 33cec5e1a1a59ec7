/*
 * Packet subtype whose StartCode always reads 0xA; assignments to it are ignored.
 */
namespace MireRo.DriverUpdate.PackUnpack
{
    public class TCPStruct : Packet
    {
        public override byte StartCode
        {
            get
            {
                return 0xA;
            }
            set
            {
            }
        }
    }
}
