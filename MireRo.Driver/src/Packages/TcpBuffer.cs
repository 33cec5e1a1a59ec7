/*
 * Holds TCP bytes in a 32768-byte array, with dataLength counting how many are in use, starting at
 * zero.
 */
using MireRo.Driver.Constants;

namespace MireRo.Driver.Packages
{
    public class TcpBuffer
    {
        #region Business
        public int dataLength;
        public byte[] data;

        public TcpBuffer()
        {
            dataLength = 0;
            data = new byte[32768];
        }
        #endregion
    }
}
