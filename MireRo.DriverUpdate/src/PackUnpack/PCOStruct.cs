/*
 * A Packet whose StartCode always reads 0x0C. Assignments to it are ignored.
 */
using MireRo.Driver.Constants;

namespace MireRo.DriverUpdate.PackUnpack
{
    class PCOStruct : Packet
    {
        public override byte StartCode { get { return PCOPacket._value_Pco_Header_StartCode; } set { } }
    }
}
