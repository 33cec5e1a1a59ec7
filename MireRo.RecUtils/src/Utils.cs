using System.Collections.Generic;
using MireRo.Entities;

namespace MireRo.RecUtils
{
    public static partial class Utils
    {
        public enum BinaStartEndPosition { StartEnd }

        /// <summary>
        /// Caller ID (bina) digits come framed by the start byte 13 and the end byte 15.
        /// </summary>
        public static bool IsBina(List<byte> dtmf, BinaStartEndPosition position)
        {
            if (dtmf == null) return false;
            var start = dtmf.IndexOf(13);
            return start >= 0 && dtmf.IndexOf(15, start) > start;
        }

        /// <summary>
        /// The digits of the last framed caller ID, without its start and end bytes (those of
        /// appConfig, or 13 and 15); dtmf itself when it holds no whole frame.
        /// </summary>
        public static List<byte> GetBinaNew(List<byte> dtmf, AppConfig appConfig)
        {
            var end = dtmf.LastIndexOf(appConfig?.BinaEndByte ?? 15);
            var start = end < 0 ? -1 : dtmf.LastIndexOf(appConfig?.BinaStartByte ?? 13, end);
            return start < 0 ? dtmf : dtmf.GetRange(start + 1, end - start - 1);
        }
    }
}
