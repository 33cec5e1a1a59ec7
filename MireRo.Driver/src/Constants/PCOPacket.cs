/*
 * Fixed constants for one packet layout, with no logic. The layout is a six-byte header of start
 * code, function, version, two-byte length and header checksum, then the data bytes, then one data
 * checksum byte. The offsets and sizes agree with what Packet.Serialize writes and
 * Packet.Deserialize reads. The function codes and per-function field positions place values
 * inside the data area.
 */
using System;

namespace MireRo.Driver.Constants
{
    public class PCOPacket
    {
        #region Packet Size
        /// <summary>
        /// Transmit-side size of 1000 bytes, the same value as TCPBuffer._size_Tcp_Buffer_Tx.
        /// </summary>
        public const short _size_Pco_Packet_Tx = 1000;

        /// <summary>
        /// Receive-side size of 100 bytes, the same value as TCPBuffer._size_Tcp_Buffer_Rx.
        /// </summary>
        public const short _size_Pco_Packet_Rx = 100;
        #endregion Packet Size

        #region Header and Data Position
        public const byte _pos_Pco_Header_StartCode = 0;

        public const byte _pos_Pco_Header_Function = 1;

        public const byte _pos_Pco_Header_Version = 2;

        /// <summary>
        /// The length takes offsets 3 and 4, high byte first, as Packet.Serialize writes it.
        /// </summary>
        public const byte _pos_Pco_Header_DataLength = 3;

        /// <summary>
        /// The header checksum at offset 5 covers bytes 0 to 4 only.
        /// </summary>
        public const byte _pos_Pco_Header_CheckSum = 5;

        /// <summary>
        /// Data begins right after the header, and 1+1+1+2+1 gives 6.
        /// </summary>
        public const byte _pos_Pco_Data_Data = 6;

        public const byte _pos_Pco_Data_Checksum = 0;

        public const byte _pos_Pco_Header = 0;

        public const byte _pos_Pco_Data = 6;

        public const byte _pos_Pco_Packet = 0;
        #endregion Pool and Data Position

        #region Header and Data Size
        public const byte _size_Pco_Header_StartCode = 1;

        public const byte _size_Pco_Header_Function = 1;

        public const byte _size_Pco_Header_Version = 1;

        public const byte _size_Pco_Header_DataLength = 2;

        public const byte _size_Pco_Header_CheckSum = 1;

        /// <summary>
        /// Zero because the data length changes per packet and is carried in the length field.
        /// </summary>
        public const byte _size_Pco_Data_Data = 0;

        /// <summary>
        /// One checksum byte follows the data, and Packet.Serialize writes it only when the data is
        /// not empty.
        /// </summary>
        public const byte _size_Pco_Data_Checksum = 1;

        /// <summary>
        /// Sum of the five header field sizes above: 1+1+1+2+1 = 6.
        /// </summary>
        public const byte _size_Pco_Header = 6;

        public const byte _size_Pco_Data = 0;

        public const byte _size_Pco_Packet = 0;
        #endregion Header and Data Size

        #region Header Values
        /// <summary>
        /// The start code that PCOStruct always reports and that PackManager.PackType sets on
        /// outgoing packets.
        /// </summary>
        public const byte _value_Pco_Header_StartCode = 0x0C;

        public const byte _value_Pco_Header_Version = 0x00; // Version 00 (Deprecated)

        /// <summary>
        /// Get codes run 0x80 to 0x83 and Set codes 0xC0 to 0xC2. Get and Set share the low bits
        /// for MAC (0), IP (1) and Port (2).
        /// </summary>
        public const byte _value_Pco_Header_Function_ExeReset = 0x40;

        public const byte _value_Pco_Header_Function_GetMac = 0x80;

        public const byte _value_Pco_Header_Function_GetIp = 0x81;

        public const byte _value_Pco_Header_Function_GetPort = 0x82;

        public const byte _value_Pco_Header_Function_GetVersion = 0x83;

        public const byte _value_Pco_Header_Function_SetMac = 0xC0;

        public const byte _value_Pco_Header_Function_SetIp = 0xC1;

        public const byte _value_Pco_Header_Function_SetPort = 0xC2;
        #endregion Header Values

        #region Functions Data Pos and Size
        /// <summary>
        /// MAC field: 6 bytes starting at data offset 0.
        /// </summary>
        public const byte _pos_Pco_Function_TxGetMac_Mac = 0;

        public const byte _size_Pco_Function_TxGetMac_Mac = 6;

        /// <summary>
        /// The IP, mask and gateway fields sit back to back at offsets 0, 4 and 8, each 4 bytes
        /// long, so the block fills 12 data bytes.
        /// </summary>
        public const byte _pos_Pco_Function_TxGetIp_Ip = 0;

        public const byte _pos_Pco_Function_TxGetIp_Mask = 4;

        public const byte _pos_Pco_Function_TxGetIp_Gateway = 8;

        public const byte _size_Pco_Function_TxGetIp_Ip = 4;

        public const byte _size_Pco_Function_TxGetIp_Mask = 4;

        public const byte _size_Pco_Function_TxGetIp_Gateway = 4;

        /// <summary>
        /// Port field: 2 bytes at data offset 0.
        /// </summary>
        public const byte _pos_Pco_Function_TxGetPort_Port = 0;

        public const byte _size_Pco_Function_TxGetPort_Port = 2;

        public const byte _pos_Pco_Function_TxGetVersion_Version = 0;

        /// <summary>
        /// Size 0, with no fixed length given for the version field.
        /// </summary>
        public const byte _size_Pco_Function_TxGetVersion_Version = 0;

        /// <summary>
        /// The Set layouts repeat the Get layouts: MAC at 0 for 6 bytes, IP/mask/gateway at 0/4/8
        /// for 4 bytes each, port at 0 for 2 bytes.
        /// </summary>
        public const byte _pos_Pco_Function_RxSetMac_Mac = 0;

        public const byte _size_Pco_Function_RxSetMac_Mac = 6;

        public const byte _pos_Pco_Function_RxSetIp_Ip = 0;

        public const byte _pos_Pco_Function_RxSetIp_Mask = 4;

        public const byte _pos_Pco_Function_RxSetIp_Gateway = 8;

        public const byte _size_Pco_Function_RxSetIp_Ip = 4;

        public const byte _size_Pco_Function_RxSetIp_Mask = 4;

        public const byte _size_Pco_Function_RxSetIp_Gateway = 4;

        public const byte _pos_Pco_Function_RxSetPort_Port = 0;

        public const byte _size_Pco_Function_RxSetPort_Port = 2;
        #endregion Functions Data Pos and Size
    }
}
