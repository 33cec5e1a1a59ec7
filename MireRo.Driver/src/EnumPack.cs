/*
 * Names the packet kinds and maps one-byte codes to request commands, with a separate table for
 * the config, control and firmware families. A byte means different things in different tables:
 * 0x40 is GetDeviceType for config, GetAudio for control and PFIEraseWrite for firmware. A caller
 * must therefore pick the table for the packet's family before looking up a code.
 */
using System.Collections.Generic;
using MireRo.ServerUtil.Enumeradores;

namespace MireRo.Driver
{
    public static class EnumPack
    {
        public enum PacketType
        {
            PCO,
            PCT,
            PFI,
            PDG,
            CHN,
            DPA,
            TCP
        }

        /// <summary>
        /// These tables are public static fields, so any code can add or replace entries at run
        /// time. Reading an absent byte through the indexer throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<byte, MGRequestCommands> ConfigCodeDictionary = new Dictionary<byte, MGRequestCommands>()
        {
            {0x80, MGRequestCommands.GetStatus},
            {0x81, MGRequestCommands.GetName},
            {0x82, MGRequestCommands.GetIP},

            {0xC0, MGRequestCommands.GetBinStatus},
            {0xC1, MGRequestCommands.GetBinName},
            {0xC2, MGRequestCommands.GetBinIP},
            {0x40, MGRequestCommands.GetDeviceType},
            {0x83, MGRequestCommands.GetSerialNumber}
        };

        public static Dictionary<byte, MGRequestCommands> ControlCodeDictionary = new Dictionary<byte, MGRequestCommands>()
        {
            {0x40, MGRequestCommands.GetAudio},
            {0xC2, MGRequestCommands.GetAudioStop},

            {0x41, MGRequestCommands.SpeakerStart},
            {0xC3, MGRequestCommands.SpeakerStop},

            {0x42, MGRequestCommands.MicStart},
            {0x44, MGRequestCommands.MicStop},

            {0x80, MGRequestCommands.Relay},
            {0x81, MGRequestCommands.RelayStop},
            {0xC1, MGRequestCommands.SetPLRA},
            {0xC0, MGRequestCommands.SetPLRAEnd},
            {0xD1, MGRequestCommands.Debug},
            {0xC4, MGRequestCommands.SetPLRIEnd},
            {0xF0, MGRequestCommands.SetPLRDA},
            {0x45, MGRequestCommands.MicToggle},
            {0xD2, MGRequestCommands.HardReset}
        };

        /// <summary>
        /// Keys come from the PFIPacket function values: GetRead 0x80 maps to PFIEraseRead,
        /// SetWrite 0xC0 to PFIWriteData and ExeErase 0x40 to PFIEraseWrite.
        /// </summary>
        public static Dictionary<byte, MGRequestCommands> FirmwareCodeDictionary = new Dictionary<byte, MGRequestCommands>()
        {
            {Constants.PFIPacket._value_Pfi_Header_Function_GetRead, MGRequestCommands.PFIEraseRead},
            {Constants.PFIPacket._value_Pfi_Header_Function_SetWrite, MGRequestCommands.PFIWriteData},
            {Constants.PFIPacket._value_Pfi_Header_Function_ExeErase, MGRequestCommands.PFIEraseWrite}
        };
    }
}
