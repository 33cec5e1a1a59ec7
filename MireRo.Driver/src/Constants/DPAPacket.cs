/*
 * Holds byte offsets, field sizes and fixed values for DPA packets. Each packet has a six-byte
 * header (start code, app code, version, two-byte data length, header checksum), and its data
 * begins at offset 6. Tx app codes run from 0x00 to 0x03, and the Rx codes set the high bit (0x81
 * to 0x83). The TxBuffer region describes where the channel count, packet ID and per-channel
 * entries sit inside the data portion.
 */
using System;

namespace MireRo.Driver.Constants
{
    public class DPAPacket
    {
        // Positions
        public const byte _pos_Dpa_Header_StartCode = 0;
        public const byte _pos_Dpa_Header_AppCode = 1;
        public const byte _pos_Dpa_Header_Version = 2;
        public const byte _pos_Dpa_Header_DataLength = 3;
        /// <summary>
        /// Data length takes offsets 3 and 4, so the header checksum sits at 5 and the data starts
        /// at 6.
        /// </summary>
        public const byte _pos_Dpa_Header_CheckSum = 5;
        public const byte _pos_Dpa_Data_Data = 6;
        /// <summary>
        /// The data checksum position is 0 here, whereas the header positions above are absolute
        /// offsets from the packet start.
        /// </summary>
        public const byte _pos_Dpa_Data_Checksum = 0;
        public const byte _pos_Dpa_Header = 0;
        public const byte _pos_Dpa_Data = 6;
        public const byte _pos_Dpa_Packet = 0;

        // Sizes
        public const byte _size_Dpa_Header_StartCode = 1;
        public const byte _size_Dpa_Header_AppCode = 1;
        public const byte _size_Dpa_Header_Version = 1;
        public const byte _size_Dpa_Header_DataLength = 2;
        public const byte _size_Dpa_Header_CheckSum = 1;
        public const byte _size_Dpa_Data_Data = 0;
        public const byte _size_Dpa_Data_Checksum = 1;
        /// <summary>
        /// Evaluates to 1 + 1 + 1 + 2 + 1 = 6, the same value as _pos_Dpa_Data.
        /// </summary>
        public const byte _size_Dpa_Header = _size_Dpa_Header_StartCode + _size_Dpa_Header_AppCode + _size_Dpa_Header_Version + _size_Dpa_Header_DataLength + _size_Dpa_Header_CheckSum;
        public const byte _size_Dpa_Data = 0;
        public const byte _size_Dpa_Packet = 0;

        // Values
        public const byte _value_Dpa_Header_StartCode = 0xB;
        public const byte _value_Dpa_Header_Version = 0x0;

        // Types Tx
        public const byte _value_Dpa_Header_AppCode_TxBuffer = 0x00;
        public const byte _value_Dpa_Header_AppCode_TxControl = 0x01;
        public const byte _value_Dpa_Header_AppCode_TxConfig = 0x02;
        public const byte _value_Dpa_Header_AppCode_TxFirmware = 0x03;

        /// <summary>
        /// Tx and Rx packet sizes of 1000 and 100 are typed Int16, because 1000 does not fit in the
        /// byte type used by the header constants.
        /// </summary>
        public const Int16 _size_Dpa_Packet_Tx = 1000;

        // Types Rx
        public const byte _value_Dpa_Header_AppCode_RxControl = 0x81;
        public const byte _value_Dpa_Header_AppCode_RxConfig = 0x82;
        public const byte _value_Dpa_Header_AppCode_RxFirmware = 0x83;

        public const Int16 _size_Dpa_Packet_Rx = 100;

        #region Tx Buffer Data
        // Tx Buffer Data: []
        // Pos
        public const int _pos_Dpa_TxBuffer_ChannelNum = 0;
        public const int _pos_Dpa_TxBuffer_ChannelPacketID = 1;
        /// <summary>
        /// Channel data starts at 5: one byte for the channel count followed by four bytes for the
        /// int packet ID (1 + 4).
        /// </summary>
        public const int _pos_Dpa_TxBuffer_ChannelData = 5;

        // Pos - ChannelData
        public const int _pos_Dpa_TxBuffer_ChannelData_Channel = 0;
        public const int _pos_Dpa_TxBuffer_ChannelData_Status = 1;
        public const int _pos_Dpa_TxBuffer_ChannelData_CallID = 2;
        public const int _pos_Dpa_TxBuffer_ChannelData_DataLength = 2;
        /// <summary>
        /// Entry data follows the one-byte channel, status and length fields, which gives offset 3.
        /// </summary>
        public const int _pos_Dpa_TxBuffer_ChannelData_Data = 3;

        // Size
        public const int _size_Dpa_TxBuffer_ChannelNum = sizeof(byte);
        public const int _size_Dpa_TxBuffer_ChannelPacketID = sizeof(int);
        public const int _size_Dpa_TxBuffer_ChannelData = 0;

        // Size - ChannelData
        public const int _size_Dpa_TxBuffer_ChannelData_Channel = sizeof(byte);
        public const int _size_Dpa_TxBuffer_ChannelData_Status = sizeof(byte);
        public const int _size_Dpa_TxBuffer_ChannelData_DataLength = sizeof(byte);
        /// <summary>
        /// Each channel entry reserves 150 bytes for its data.
        /// </summary>
        public const int _size_Dpa_TxBuffer_ChannelData_Data = 150;

        // Values
        public const int _value_Dpa_TxBuffer_ChannelNum = 0x04;

        // ChannelData - Status - Values
        public const int _value_Dpa_TxBuffer_ChannelData_Status_ChannelInvalid = 0x00;
        /// <summary>
        /// A channel entry's status byte takes one of four codes, 0x00 to 0x03: invalid, enabled,
        /// disabled or queue full.
        /// </summary>
        public const int _value_Dpa_TxBuffer_ChannelData_Status_ChannelEnabled = 0x01;
        public const int _value_Dpa_TxBuffer_ChannelData_Status_ChannelDisabled = 0x02;
        public const int _value_Dpa_TxBuffer_ChannelData_Status_ChannelQueueFull = 0x03;
        #endregion
    }
}
