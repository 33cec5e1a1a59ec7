/*
 * Holds a DPA app code together with a 1024-byte data buffer and a count of bytes in use, which
 * starts at zero.
 */
using MireRo.Driver.Constants;


namespace MireRo.Driver.Packages
{
    public class DpaData
    {
        #region Business
        // Public
        public byte AppCode;
        public int dataLength;
        public byte[] data;

        public DpaData()
        {
            dataLength = 0;
            data = new byte[1024];
        }
        #endregion
    }
}
