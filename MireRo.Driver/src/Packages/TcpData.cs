/*
 * Holds a type byte, a data array fixed at 1024 bytes, and a used-length count that starts at
 * zero.
 */
namespace MireRo.Driver.Packages
{
    public class TcpData
    {
        public TcpData()
        {
            dataLength = 0;
            data = new byte[1024];
        }

        public byte type;
        public int dataLength;
        public byte[] data;
    }
}
