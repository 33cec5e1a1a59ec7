/*
 * Fixed TCP buffer sizes: 1000 bytes for transmit and 100 for receive.
 */
namespace MireRo.Driver.Constants
{
    public class TCPBuffer
    {
        public const short _size_Tcp_Buffer_Tx = 1000;

        public const short _size_Tcp_Buffer_Rx = 100;
    }
}
