/*
 * Builds a ChannelStatus reply wrapped in a DPAStruct and then a TCPStruct, checks its two
 * checksum regions, and feeds it to PackManager.UnpackAll first intact and then with one bit
 * flipped, expecting ControlDataEvent to fire only for the intact packet.
 */
using System.Collections.Generic;
using System.Linq;
using MireRo.DriverUpdate;
using MireRo.DriverUpdate.PackUnpack;
using MireRo.ServerUtil.Enumeradores;
using Xunit;

namespace MireRo.Tests.Recording
{
    /// <summary>
    /// A rule the MG4C recording rests on: the packets' checksums.
    /// </summary>
    public class CallRulesTests
    {
        [Fact]
        public void PacketsWithWrongChecksumsAreDropped()
        {
            var pack = new PackManager();
            var received = new List<MGRequestCommands>();
            pack.ControlDataEvent += (request, data) => received.Add(request);
            var status = pack.PackType(pack.PackData(MGRequestCommands.ChannelStatus, new byte[] { 1, 0x11, 0x01, 0, 0 }));
            var packet = new TCPStruct { Function = 0x02, Data = new DPAStruct { Function = 0x01, Data = status.Serialize() }.Serialize() }.Serialize();
            // Each region sums to 0 modulo 256: the first 6 bytes, and every byte after them.
            Assert.Equal(0, packet.Take(6).Sum(b => b) & 0xFF);
            Assert.Equal(0, packet.Skip(6).Sum(b => b) & 0xFF);

            pack.UnpackAll(packet);
            Assert.Equal(MGRequestCommands.ChannelStatus, Assert.Single(received));

            // XOR 0x40 moves that byte by 64 up or down, so the tail's sum modulo 256 becomes 64
            // or 192 instead of 0, and no further request may be received.
            packet[packet.Length - 4] ^= 0x40;
            new PackManager(pack).UnpackAll(packet);
            Assert.Single(received);
        }
    }
}
