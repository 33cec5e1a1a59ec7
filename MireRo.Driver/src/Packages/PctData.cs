/*
 * Holds a PCT function code and a 1024-byte data buffer whose used length starts at zero.
 */
namespace MireRo.Driver.Packages
{
    public class PctData
    {
        #region Business
        // Public
        public byte Function;
        public int dataLength;
        public byte[] data;

        public PctData()
        {
            dataLength = 0;
            data = new byte[1024];
        }
        #endregion
    }
}
