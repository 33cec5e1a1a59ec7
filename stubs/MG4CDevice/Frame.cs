/*
 * Stands in for the MG4C board's packet framing: the packets that MireRo.Driver's
 * DriverUpdate/PackUnpack/Packet.cs serializes and PackManager.cs nests, a TCP packet (0x0A)
 * holding a DPA packet (0x0B) holding a PCT/PCO packet (0x0C). Each is [start, function,
 * version 0, length high, length low, header checksum] then, when the length is not 0, the data
 * and a data checksum. Written from those files; it shares no code with them.
 */
using System.Collections.Generic;

namespace MG4CDevice
{
    static class Frame
    {
        public const byte TcpStart = 0x0A, DpaStart = 0x0B, CmdStart = 0x0C;
        // TCPPacket: the board sends TxData, the driver sends RxData.
        public const byte TcpToDriver = 0x02, TcpFromDriver = 0x82;
        // DPAPacket: the board sends TxBuffer (audio), TxControl (PCT), TxConfig (PCO); the driver sends 0x81 (PCT), 0x82 (PCO).
        public const byte DpaAudio = 0x00, DpaControl = 0x01, DpaConfig = 0x02, DpaControlIn = 0x81, DpaConfigIn = 0x82;

        // Packet.CalcCheckSum: the two's complement of the low byte of the sum.
        static byte Sum(IList<byte> b, int offset, int count)
        {
            int sum = 0;
            for (int i = offset; i < offset + count; i++) sum += b[i];
            return (byte)-sum;
        }

        public static byte[] Build(byte start, byte function, byte[] data)
        {
            var p = new List<byte> { start, function, 0, (byte)(data.Length >> 8), (byte)data.Length };
            p.Add(Sum(p, 0, 5));
            if (data.Length > 0)
            {
                p.AddRange(data);
                p.Add(Sum(data, 0, data.Length));
            }
            return p.ToArray();
        }

        // One packet to the driver: DPA packet dpaFunction with dpaData, inside a TCP TxData packet.
        public static byte[] ToDriver(byte dpaFunction, byte[] dpaData)
        {
            return Build(TcpStart, TcpToDriver, Build(DpaStart, dpaFunction, dpaData));
        }

        // Length of the whole valid packet b starts with, 0 when b holds only part of one, -1 when b does not start with one.
        public static int Parse(List<byte> b, byte start, out byte function, out byte[] data)
        {
            function = 0;
            data = null;
            if (b.Count == 0) return 0;
            if (b[0] != start) return -1;
            if (b.Count < 6) return 0;
            if (Sum(b, 0, 5) != b[5]) return -1;
            int length = b[3] << 8 | b[4];
            int total = length == 0 ? 6 : 7 + length;
            if (b.Count < total) return 0;
            data = b.GetRange(6, length).ToArray();
            if (length > 0 && Sum(data, 0, length) != b[6 + length]) return -1;
            function = b[1];
            return total;
        }

        // The packets of one layer laid one after another in payload; bytes that start none are skipped.
        public static IEnumerable<KeyValuePair<byte, byte[]>> Split(byte[] payload, byte start)
        {
            var b = new List<byte>(payload);
            while (b.Count > 0)
            {
                int used = Parse(b, start, out byte function, out byte[] data);
                if (used == 0) yield break;
                if (used < 0) { b.RemoveAt(0); continue; }
                b.RemoveRange(0, used);
                yield return new KeyValuePair<byte, byte[]>(function, data);
            }
        }
    }
}
