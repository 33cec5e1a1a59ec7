/*
 * Packet variant whose start code is fixed at 0x0C; anything assigned to StartCode is discarded.
 */
namespace MireRo.DriverUpdate.PackUnpack
{
    class PCTStruct:Packet
    {
        public override byte StartCode
        {
            get { return 0x0C; }
            set {  }
        }
    }
}
