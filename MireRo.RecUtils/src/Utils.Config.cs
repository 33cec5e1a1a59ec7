using System;
using System.Globalization;
using MireRo.DAL;

namespace MireRo.RecUtils
{
    public static partial class Utils
    {
        /// <summary>
        /// The value of the Config row of that name, as T; defaultValue when the row is missing or
        /// empty or can't be read. A Boolean row may hold 0/1 as well as False/True.
        /// </summary>
        public static T GetConfig<T>(string name, T defaultValue)
        {
            try
            {
                using (var dal = new DALSqlServer())
                {
                    var value = dal.GetConfig(name).Value;
                    if (string.IsNullOrEmpty(value))
                        return defaultValue;
                    if (typeof(T) == typeof(bool) && (value == "0" || value == "1"))
                        return (T)(object)(value == "1");
                    return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "GetConfig");
                return defaultValue;
            }
        }

        /// <summary>
        /// The day of the week of date (Sunday first) that falls on dayOfWeek.
        /// </summary>
        public static DateTime GetDateByDayOfWeek(DateTime date, DayOfWeek dayOfWeek)
        {
            return date.Date.AddDays(dayOfWeek - date.DayOfWeek);
        }
    }
}
