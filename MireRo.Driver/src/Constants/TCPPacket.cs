/*
 * Defines the TCP-layer packet framing. A packet has start code 0xA, a type byte at offset 1,
 * version 0, a two-byte data length at offsets 3 and 4, a header checksum at 5, and data from
 * offset 6. Tx types are 0x00 to 0x02, and the matching Rx types set the high bit (0x80 to 0x82).
 */
using System;

namespace MireRo.Driver.Constants
{
    public class TCPPacket
    {
        // Positions
        public const byte _pos_Tcp_Header_StartCode = 0;
        public const byte _pos_Tcp_Header_Type = 1;
        public const byte _pos_Tcp_Header_Version = 2;
        public const byte _pos_Tcp_Header_DataLength = 3;
        public const byte _pos_Tcp_Header_CheckSum = 5;
        public const byte _pos_Tcp_Data_Data = 6;
        public const byte _pos_Tcp_Data_Checksum = 0;
        public const byte _pos_Tcp_Header = 0;
        public const byte _pos_Tcp_Data = 6;
        public const byte _pos_Tcp_Packet = 0;

        // Sizes
        public const byte _size_Tcp_Header_StartCode = 1;
        public const byte _size_Tcp_Header_Type = 1;
        public const byte _size_Tcp_Header_Version = 1;
        public const byte _size_Tcp_Header_DataLength = 2;
        public const byte _size_Tcp_Header_CheckSum = 1;
        public const byte _size_Tcp_Data_Data = 0;
        public const byte _size_Tcp_Data_Checksum = 1;
        /// <summary>
        /// Evaluates to 1 + 1 + 1 + 2 + 1 = 6, the same offset as _pos_Tcp_Data.
        /// </summary>
        public const byte _size_Tcp_Header = (_size_Tcp_Header_StartCode + _size_Tcp_Header_Type + _size_Tcp_Header_Version + _size_Tcp_Header_DataLength + _size_Tcp_Header_CheckSum);
        public const byte _size_Tcp_Data = 0;
        public const byte _size_Tcp_Packet = 0;

        // Values
        public const byte _value_Tcp_Header_StartCode = 0xA;
        public const byte _value_Tcp_Header_Version = 0x0;

        // Types Tx
        public const byte _value_Tcp_Header_Type_TxPoll = 0x00;
        public const byte _value_Tcp_Header_Type_TxLoopback = 0x01;
        public const byte _value_Tcp_Header_Type_TxData = 0x02;

        /// <summary>
        /// Tx packets are sized at 1000 bytes and Rx packets at 100.
        /// </summary>
        public const Int16 _size_Tcp_Packet_Tx = 1000;

        // Types Rx
        public const byte _value_Tcp_Header_Type_RxPoll = 0x80;
        public const byte _value_Tcp_Header_Type_RxLoopback = 0x81;
        public const byte _value_Tcp_Header_Type_RxData = 0x82;

        public const Int16 _size_Tcp_Packet_Rx = 100;
    }
}
