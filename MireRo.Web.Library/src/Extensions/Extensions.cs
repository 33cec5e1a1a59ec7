using System;

namespace MireRo.Web.Library.Extensions
{
    public static class Extensions
    {
        /// <summary>
        /// hh:mm:ss, the hours counting past 24 (a day and a half gives 36:00:00).
        /// </summary>
        public static string TimeToString(this TimeSpan tempo)
        {
            return string.Format("{0:00}:{1:00}:{2:00}", (int)tempo.TotalHours, tempo.Minutes, tempo.Seconds);
        }

        /// <summary>
        /// The hours of a "HH:mm" text.
        /// </summary>
        public static int GetHours(this string hora)
        {
            return Convert.ToInt32(hora.Split(':')[0]);
        }

        /// <summary>
        /// The minutes of a "HH:mm" text.
        /// </summary>
        public static int GetMinutes(this string hora)
        {
            return Convert.ToInt32(hora.Split(':')[1]);
        }
    }
}
