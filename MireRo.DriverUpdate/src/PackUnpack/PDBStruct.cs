/*
 * A Packet whose StartCode is fixed at 0x0C. Assignments to it are ignored.
 */
using MireRo.Driver.Constants;

namespace MireRo.DriverUpdate.PackUnpack
{
    internal class PDBStruct : Packet
    {
        public override byte StartCode { get { return 0x0C; } set { } }
    }
}
