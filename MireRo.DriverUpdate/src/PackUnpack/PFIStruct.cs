/*
 * Packet subtype whose StartCode always reads 0xC; assignments to it are ignored.
 */
namespace MireRo.DriverUpdate.PackUnpack
{
    internal class PFIStruct : Packet
    {
        public override byte StartCode
        {
            get
            {
                return 0xC;
            }
            set
            {
            }
        }
    }
}
