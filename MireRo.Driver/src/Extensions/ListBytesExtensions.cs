/*
 * Provides extension methods that turn lists of DTMF digit codes into text and that count marker
 * bytes within such lists. Codes 10 to 15 become 0, *, #, <, + and >, and every other byte is
 * written as its decimal number. CountBina uses DtmfToLog to log the list when its scan runs
 * longer than a second.
 */
using System.Collections.Generic;
using System.Text;
using MireRo.RecUtils;

namespace MireRo.Driver.Extensions
{
    public static class ListBytesExtensions
    {
        /// <summary>
        /// Returns an empty string for a null list; e.g. [1, 10, 11, 2] gives "10*2".
        /// </summary>
        public static string DtmfToString(this List<byte> list)
        {
            var st = new StringBuilder();
            if (list == null) return st.ToString();
            foreach (var i in list)
                switch (i)
                {
                    case 10:
                        st.Append("0");
                        break;
                    case 11:
                        st.Append("*");
                        break;
                    case 12:
                        st.Append("#");
                        break;
                    case 13:
                        st.Append("<");
                        break;
                    case 14:
                        st.Append("+");
                        break;
                    case 15:
                        st.Append(">");
                        break;
                    default:
                        // Bytes outside 10-15 are written in decimal, so byte 0 gives "0" just
                        // like code 10, and 16 gives the two characters "16".
                        st.Append(System.Convert.ToInt32(i).ToString());
                        break;
                }
            return st.ToString();
        }
        /// <summary>
        /// Uses the same mapping as DtmfToString but appends the spacer after every symbol,
        /// including the last; e.g. [1, 12] with ", " gives "1, #, ".
        /// </summary>
        public static string DtmfToLog(this List<byte> list, string spacer = "")
        {
            var st = new StringBuilder();
            if (list == null) return st.ToString();
            foreach (var i in list)
            {
                switch (i)
                {
                    case 10:
                        st.Append("0");
                        break;
                    case 11:
                        st.Append("*");
                        break;
                    case 12:
                        st.Append("#");
                        break;
                    case 13:
                        st.Append("<");
                        break;
                    case 14:
                        st.Append("+");
                        break;
                    case 15:
                        st.Append(">");
                        break;
                    default:
                        st.Append(System.Convert.ToInt32(i).ToString());
                        break;
                }
                st.Append(spacer);
            }
            return st.ToString();
        }
        /// <summary>
        /// Counts lastByte matches reached by alternating searches, and index 0 is never searched.
        /// Trace for [0, 13, 15, 13, 15]: 13 is found at 1 and 15 at 2 (count 1), then 13 at 3 and
        /// 15 at 4 (count 2). The next search starts at 5 and finds nothing, so the result is 2.
        /// </summary>
        public static int CountBina(this List<byte> list, int firstByte = 13, int lastByte = 15)
        {
            var st = 0;
            var pos = 0;
            if (list != null)
            {
                // Sets a one-second wall-clock limit; if the loop is still running past it, the
                // list is logged through Logger.Error and the count so far is returned.
                var chk = System.DateTime.Now.AddSeconds(1);
                while (list.Count - pos > 0)
                {
                    // Each search restarts one past the previous match, so pos keeps moving
                    // forward. When pos + 1 equals Count, FindIndex accepts it and returns -1.
                    pos = list.FindIndex(pos + 1, x => x == firstByte || x == lastByte);
                    if (pos == -1)
                    {
                        break;
                    }
                    // The search includes the start index itself, so a lastByte matched by the
                    // previous search counts at once.
                    pos = list.FindIndex(pos, x => x == lastByte);
                    if (pos > -1)
                    {
                        st++;
                    }
                    else
                    {
                        break;
                    }
                    if (chk < System.DateTime.Now)
                    {
                        Logger.Error(list.DtmfToLog(), "CountBina");
                        break;
                    }
                }
            }
            return st;
        }
    }
}
