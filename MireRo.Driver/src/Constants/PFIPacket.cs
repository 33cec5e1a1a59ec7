/*
 * Holds fixed byte offsets, field widths and values for the PFI packet. The packet is a six-byte
 * header (start code, function, version, two-byte data length, checksum) followed by a data area.
 * Payload layouts for the read and write functions are also defined here. The function values are
 * the keys that EnumPack.FirmwareCodeDictionary maps to firmware requests.
 */
namespace MireRo.Driver.Constants
{
    public class PFIPacket
    {
        /// <summary>
        /// Packet size limits for transmit and receive; the two expressions evaluate to 1000 and
        /// 100.
        /// </summary>
        public const short _size_Pfi_Packet_Tx = 000 + 1000;
        public const short _size_Pfi_Packet_Rx = 000 + 100;

        /// <summary>
        /// Each header offset equals the previous offset plus that field's width below, e.g.
        /// DataLength at 3 spans bytes 3-4, so CheckSum sits at 5 and data starts at 6.
        /// </summary>
        public const byte _pos_Pfi_Header_StartCode = 0;
        public const byte _pos_Pfi_Header_Function = 1;
        public const byte _pos_Pfi_Header_Version = 2;
        public const byte _pos_Pfi_Header_DataLength = 3;
        public const byte _pos_Pfi_Header_CheckSum = 5;
        public const byte _pos_Pfi_Data_Data = 6;
        public const byte _pos_Pfi_Data_Checksum = 0;

        public const byte _pos_Pfi_Header = 0;
        public const byte _pos_Pfi_Data = 6;
        public const byte _pos_Pfi_Packet = 0;

        /// <summary>
        /// A width of 0 here marks a field with no fixed width, such as the data area.
        /// </summary>
        public const byte _size_Pfi_Header_StartCode = 1;
        public const byte _size_Pfi_Header_Function = 1;
        public const byte _size_Pfi_Header_Version = 1;
        public const byte _size_Pfi_Header_DataLength = 2;
        public const byte _size_Pfi_Header_CheckSum = 1;
        public const byte _size_Pfi_Data_Data = 0;
        public const byte _size_Pfi_Data_Checksum = 1;

        /// <summary>
        /// The header width 6 is the sum of the five header field widths: 1 + 1 + 1 + 2 + 1.
        /// </summary>
        public const byte _size_Pfi_Header = 6;
        public const byte _size_Pfi_Data = 0;
        public const byte _size_Pfi_Packet = 0;


        public const byte _value_Pfi_Header_StartCode = 0x0C;
        public const byte _value_Pfi_Header_Version = 0x00;

        /// <summary>
        /// Each function code sets a different combination of the top two bits: 0x40, 0x80 or 0xC0.
        /// </summary>
        public const byte _value_Pfi_Header_Function_ExeErase = 0x40;
        public const byte _value_Pfi_Header_Function_GetRead = 0x80;
        public const byte _value_Pfi_Header_Function_SetWrite = 0xC0;

        //GetRead
        public const byte _pos_Pfi_Function_TxGetRead_Address = 0;
        /// <summary>
        /// The payload starts with a 4-byte address at offset 0 and a 2-byte size at 4, so the data
        /// begins after those 6 bytes.
        /// </summary>
        public const byte _pos_Pfi_Function_TxGetRead_Size = 4;
        public const byte _pos_Pfi_Function_TxGetRead_Data = 6;
        public const byte _size_Pfi_Function_TxGetRead_Address = 4;
        public const byte _size_Pfi_Function_TxGetRead_Size = 2;
        public const byte _size_Pfi_Function_TxGetRead_Data = 0;

        //SetWrite
        public const byte _pos_Pfi_Function_RxSetWrite_Address = 0;
        /// <summary>
        /// Uses the same address, size and data layout as GetRead, under the receive-side names.
        /// </summary>
        public const byte _pos_Pfi_Function_RxSetWrite_Size = 4;
        public const byte _pos_Pfi_Function_RxSetWrite_Data = 6;
        public const byte _size_Pfi_Function_RxSetWrite_Address = 4;
        public const byte _size_Pfi_Function_RxSetWrite_Size = 2;
        public const byte _size_Pfi_Function_RxSetWrite_Data = 0;
    }
}
