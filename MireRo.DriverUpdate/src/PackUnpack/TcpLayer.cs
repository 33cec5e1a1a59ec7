/*
 * Declares a packet layer with Pack, UnPack of a byte array, and MGRequest, which takes an
 * MGRequestCommands value and optional bytes.
 */
using MireRo.ServerUtil.Enumeradores;
using System.Collections.Generic;

namespace MireRo.DriverUpdate.PackUnpack
{
	internal class TcpLayer
	{
        public byte[] Pack()
		{
			return null;
		}

		public void UnPack(byte[] array)
		{
		}

		public void MGRequest(MGRequestCommands request, List<byte> data = null)
		{
		}

	}
}
