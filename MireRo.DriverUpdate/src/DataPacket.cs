/*
 * Carries one message between the layers: command, packet type, raw function id, length and
 * payload bytes.
 */
using System;

using MireRo.ServerUtil.Enumeradores;
using static MireRo.Driver.EnumPack;

namespace MireRo.DriverUpdate
{
    public class DataPacket
    {
        public MGRequestCommands Command;
        public PacketType Type;
        public byte Id;
        public short Length;
        public byte[] Data;
    }
}
