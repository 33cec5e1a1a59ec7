/*
 * Holds one status byte per channel for each of four status kinds, plus a DateTime. The
 * constructor sizes all four arrays to the channel count and fills them with zero.
 */
using System;

// User
using MireRo.Driver.Constants;
using MireRo.RecUtils;
using MireRo.ServerUtil.Enumeradores;

namespace MireRo.Driver.Packages
{
    public class Ctrl
    {
        public byte[] StatusCTR;
        public byte[] StatusIO;
        public byte[] StatusADC;
        public byte[] StatusDTMF;
        public DateTime Date;

        /// <summary>
        /// A channel count of zero gives empty arrays. A negative count makes the array allocation
        /// throw OverflowException.
        /// </summary>
        public Ctrl(int qtChannels)
        {
            // Alloc
            StatusCTR = new byte[qtChannels];
            StatusIO = new byte[qtChannels];
            StatusADC = new byte[qtChannels];
            StatusDTMF = new byte[qtChannels];

            for (int i = 0; i < qtChannels; i++)
            {
                StatusCTR[i] = 0;
                StatusIO[i] = 0;
                StatusADC[i] = 0;
                StatusDTMF[i] = 0;
            }
        }
    }
}
