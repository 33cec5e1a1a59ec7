/*
 * Defines the PCT packet format. It uses the same six-byte header shape as the DPA and TCP
 * packets, with a function code in place of the app code, start code 0xC, and data from offset 6.
 * Function codes fall into three groups: automatic notifications (0x40 to 0x45), queued requests
 * (reads at 0x80 and 0x81, settings from 0xC0 to 0xC4) and codes sent without the queue (0xD1,
 * 0xD2, 0xF0). The per-function regions give field offsets and sizes relative to the start of the
 * data portion.
 */
using System;
using System.Collections.Generic;

namespace MireRo.Driver.Constants
{
    public class PCTPacket
    {
        // Sizes
        public const Int16 _size_Pct_Packet_Tx = 1000;
        /// <summary>
        /// The Tx buffer is 1000 bytes and the Rx buffer 100, both typed Int16 instead of byte.
        /// </summary>
        public const Int16 _size_Pct_Packet_Rx = 100;

        // Positions
        public const byte _pos_Pct_Header_StartCode = 0;
        public const byte _pos_Pct_Header_Function = 1;
        public const byte _pos_Pct_Header_Version = 2;
        public const byte _pos_Pct_Header_DataLength = 3;
        /// <summary>
        /// Data length takes offsets 3 and 4, so the header checksum sits at 5 and the data starts
        /// at 6.
        /// </summary>
        public const byte _pos_Pct_Header_CheckSum = 5;
        public const byte _pos_Pct_Data_Data = 6;
        public const byte _pos_Pct_Data_Checksum = 0;
        public const byte _pos_Pct_Header = 0;
        public const byte _pos_Pct_Data = 6;
        public const byte _pos_Pct_Packet = 0;

        // Functions fixed positions
        public const byte _pos_Pct_Header_Function_SetBinaMode = 0;
        /// <summary>
        /// SetBinaMode and the intensity recording config both place their fixed payload at data
        /// offset 0.
        /// </summary>
        public const byte _pos_Pct_Header_Function_SetIntensitySignalRecordingConfig = 0;

        // Sizes
        public const byte _size_Pct_Header_StartCode = 1;
        public const byte _size_Pct_Header_Function = 1;
        public const byte _size_Pct_Header_Version = 1;
        public const byte _size_Pct_Header_DataLength = 2;
        public const byte _size_Pct_Header_CheckSum = 1;
        public const byte _size_Pct_Data_Data = 0;
        public const byte _size_Pct_Data_Checksum = 1;
        /// <summary>
        /// Evaluates to 1 + 1 + 1 + 2 + 1 = 6, the same value as _pos_Pct_Data.
        /// </summary>
        public const byte _size_Pct_Header = (_size_Pct_Header_StartCode + _size_Pct_Header_Function + _size_Pct_Header_Version + _size_Pct_Header_DataLength + _size_Pct_Header_CheckSum);
        public const byte _size_Pct_Data = 0;
        public const byte _size_Pct_Packet = 0;

        // Functions fixed sizes
        public const byte _size_Pct_Header_Function_SetBinaMode = 3;
        /// <summary>
        /// With the six-byte header, these payloads give 6 + 3 = 9 and 6 + 4 = 10 bytes of header
        /// plus payload.
        /// </summary>
        public const byte _size_Pct_Header_Function_SetIntensitySignalRecordingConfig = 4;

        // Values
        public const byte _value_Pct_Header_StartCode = 0xC;
        public const byte _value_Pct_Header_Version = 0x0;

        // Automatic
        public const byte _value_Pct_Header_Function_AutRecordStart = 0x40;
        /// <summary>
        /// The automatic group covers record start and stop, ADC error, DTMF detect and DTMF brute
        /// force, between 0x40 and 0x45.
        /// </summary>
        public const byte _value_Pct_Header_Function_AutRecordStop = 0x41;
        public const byte _value_Pct_Header_Function_AutAdcError = 0x42;
        public const byte _value_Pct_Header_Function_AutDtmfDetect = 0x44;
        public const byte _value_Pct_Header_Function_AutDtmfBruteForce = 0x45;

        // Queue
        public const byte _value_Pct_Header_Function_GetChannelStatus = 0x80;
        /// <summary>
        /// Queued reads use 0x80 and 0x81, and queued settings run from 0xC0 to 0xC4.
        /// </summary>
        public const byte _value_Pct_Header_Function_GetDtmfData = 0x81;
        public const byte _value_Pct_Header_Function_SetChannelEnable = 0xC0;
        public const byte _value_Pct_Header_Function_SetChannelDisable = 0xC1;
        public const byte _value_Pct_Header_Function_SetSendEnable = 0xC2;
        public const byte _value_Pct_Header_Function_SetSendDisable = 0xC3;
        public const byte _value_Pct_Header_Function_SetBinaMode = 0xC4;

        // Without Queue
        public const byte _value_Pct_Header_Function_SetSendDisableIntensity = 0xF0;
        /// <summary>
        /// Unlike the codes above, these are not queued: intensity recording config is 0xD1, line
        /// debounce 0xD2 and send-disable-intensity 0xF0.
        /// </summary>
        public const byte _value_Pct_Header_Function_SetIntensitySignalRecordingConfig = 0xD1;
        public const byte _value_Pct_Header_Function_SetLineDebounce = 0xD2;

        // Functions fixed positions
        public const byte _pos_Pct_Header_Function_SetSendDisable = 0;

        // Functions fixed sizes
        public const byte _size_Pct_Header_Function_SetSendDisableSignalIntensity = 1;
        /// <summary>
        /// SetSendDisable carries no payload, while the signal-intensity form carries one byte.
        /// </summary>
        public const byte _size_Pct_Header_Function_SetSendDisable = 0;

        #region Funciones Automaticas
        // Pos - Function TxAutAdcError
        public const byte _pos_Pct_Function_TxAutAdcError_Channel = 0x00;
        /// <summary>
        /// Offsets in these regions are relative to the data start. For AdcError, the channel is
        /// therefore packet byte 6 and the ADC status is byte 7.
        /// </summary>
        public const byte _pos_Pct_Function_TxAutAdcError_StatusAdc = 0x01;

        // Size - Function TxAutAdcError
        public const byte _size_Pct_Function_TxAutAdcError_Channel = 0x01;
        public const byte _size_Pct_Function_TxAutAdcError_StatusAdc = 0x01;

        // Pos - Function TxAutDtmfDetect
        public const byte _pos_Pct_Function_TxAutDtmfDetect_Channel = 0x00;
        /// <summary>
        /// DtmfDetect puts the channel first and a one-byte length right after it.
        /// </summary>
        public const byte _pos_Pct_Function_TxAutDtmfDetect_Length = 0x01;

        // Size - Function TxAutDtmfDetect
        public const byte _size_Pct_Function_TxAutDtmfDetect_Channel = 0x01;
        public const byte _size_Pct_Function_TxAutDtmfDetect_Length = 0x01;
        #endregion

        #region Funciones Tx Cola
        // Pos - Function TxGetChannelStatus
        public const byte _pos_Pct_Function_TxGetChannelStatus_Channel = 0x00;
        /// <summary>
        /// Channel status fields are one byte each at data offsets 0 to 8: channel, three status
        /// bytes, DTMF length, hook mode, control state, BINA mode and BINA gain.
        /// </summary>
        public const byte _pos_Pct_Function_TxGetChannelStatus_StatusCtr = 0x01;
        public const byte _pos_Pct_Function_TxGetChannelStatus_StatusIos = 0x02;
        public const byte _pos_Pct_Function_TxGetChannelStatus_StatusAdc = 0x03;
        public const byte _pos_Pct_Function_TxGetChannelStatus_DtmfLength = 0x04;
        public const byte _pos_Pct_Function_TxGetChannelStatus_HookMode = 0x05;
        public const byte _pos_Pct_Function_TxGetChannelStatus_CtrlState = 0x06;
        public const byte _pos_Pct_Function_TxGetChannelStatus_BinaMode = 0x07;
        public const byte _pos_Pct_Function_TxGetChannelStatus_BinaGain = 0x08;

        // Size - Function TxGetChannelStatus
        public const byte _size_Pct_Function_TxGetChannelStatus_Channel = 0x01;
        /// <summary>
        /// Sizes are defined for the first five status fields, and each is one byte.
        /// </summary>
        public const byte _size_Pct_Function_TxGetChannelStatus_StatusCtr = 0x01;
        public const byte _size_Pct_Function_TxGetChannelStatus_StatusIos = 0x01;
        public const byte _size_Pct_Function_TxGetChannelStatus_StatusAdc = 0x01;
        public const byte _size_Pct_Function_TxGetChannelStatus_DtmfLength = 0x01;

        // Pos - Function TxGetDtmfData
        public const byte _pos_Pct_Function_TxGetDtmfData_Channel = 0x00;
        /// <summary>
        /// DTMF digits follow the channel byte and span 30 bytes, making a 31-byte payload, or 37
        /// bytes including the header.
        /// </summary>
        public const byte _pos_Pct_Function_TxGetDtmfData_DtmfData = 0x01;

        // Size - Function TxGetDtmfData
        public const byte _size_Pct_Function_TxGetDtmfData_Channel = 0x01;
        public const byte _size_Pct_Function_TxGetDtmfData_DtmfData = 30; // 0x1E

        // Pos - Function TxSetChannelEnable
        public const byte _pos_Pct_Function_TxSetChannelEnable_Channel = 0x00;

        // Size - Function TxSetChannelEnable
        public const byte _size_Pct_Function_TxSetChannelEnable_Channel = 0x01;

        // Pos - Function TxSetChannelDisable
        public const byte _pos_Pct_Function_TxSetChannelDisable_Channel = 0x00;

        // Size - Function TxSetChannelDisable
        public const byte _size_Pct_Function_TxSetChannelDisable_Channel = 0x01;
        #endregion

        #region Funciones Rx Cola
        // Pos - Function RxGetChannelStatus
        public const byte _pos_Pct_Function_RxGetChannelStatus_Channel = 0x00;

        // Size - Function RxGetChannelStatus
        public const byte _size_Pct_Function_RxGetChannelStatus_Channel = 0x01;

        // Pos - Function RxGetDtmfData
        public const byte _pos_Pct_Function_RxGetDtmfData_Channel = 0x00;

        // Size - Function RxGetDtmfData
        public const byte _size_Pct_Function_RxGetDtmfData_Channel = 0x01;

        // Pos - Function RxSetChannelEnable
        public const byte _pos_Pct_Function_RxSetChannelEnable_Channel = 0x00;

        // Size - Function RxSetChannelEnable
        public const byte _size_Pct_Function_RxSetChannelEnable_Channel = 0x01;

        // Pos - Function RxSetChannelDisable
        public const byte _pos_Pct_Function_RxSetChannelDisable_Channel = 0x00;

        // Size - Function RxSetChannelDisable
        public const byte _size_Pct_Function_RxSetChannelDisable_Channel = 0x01;
        #endregion
    }
}
