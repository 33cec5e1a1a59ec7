/*
 * Packet subtype whose StartCode always reads 0xB; assignments to it are ignored.
 */
namespace MireRo.DriverUpdate.PackUnpack
{
    public class DPAStruct : Packet
    {
        public override byte StartCode
        {
            get
            {
                return 0xB;
            }
            set
            {
            }
        }
    }
}
