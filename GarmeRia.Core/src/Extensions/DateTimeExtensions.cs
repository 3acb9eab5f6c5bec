/*
 * Formats TimeSpan and DateTime values as strings: either a rounded, human-readable duration or
 * fixed timing formats down to seven fractional digits (100-nanosecond ticks). It also converts a
 * DateTimeOffset to a UTC DateTime.
 */
using System;

namespace GarmeRia.Core.Extensions
{
    public static class DateTimeExtensions
    {
        public const string LONG_TIMING_FORMAT = "yyyy-MM-dd HH:mm:ss.fffffff";
        public const string SHORT_TIMING_FORMAT = "ss.fffffff";

        // show full 100 nanosecond digits
        public const string TIMING_FORMAT_DATETIME = "HH:mm:ss.fffffff";
        public const string TIMING_FORMAT_TIMESPAN = @"hh\:mm\:ss\.fffffff";

        /// <summary>
        /// The checks run from the smallest span to the largest, so the first match picks the unit.
        /// For example, 1.5 s gives "1.50 seconds", 5.3 s gives "5 seconds", 45 s gives "45
        /// seconds", 90 s gives "1 minute", 5 min gives "05 minutes", 2 h 30 min gives "02:30
        /// hours" and 3 days gives "3 days". Zero or negative spans give "0 seconds".
        /// </summary>
        public static string ToHumanReadableString(this TimeSpan t)
        {
            if (t.TotalSeconds <= 0)
            {
                return "0 seconds";
            }

            if (t.TotalSeconds <= 2)
            {
                return string.Format("{0:s\\.ff} seconds", t);
            }

            if (t.TotalSeconds < 10)
            {
                return string.Format("{0:%s} seconds", t);
            }

            if (t.TotalMinutes < 1)
            {
                return string.Format("{0:ss} seconds", t);
            }

            // A span of whole hours has Minutes equal to 0 and skips this branch, so 1 h 0 min
            // falls through to the hours format and gives "01:00 hours".
            if (t.Minutes > 0 && t.TotalHours < 1)
            {
                if (t.Minutes == 1)
                {
                    return "1 minute";
                }
                return string.Format("{0:mm} minutes", t);
            }

            if (t.TotalDays <= 1)
            {
                return string.Format("{0:hh\\:mm} hours", t);
            }

            return string.Format("{0:%d} days", t);
        }

        public static string ToTimingString(this DateTime dt)
        {
            return dt.ToString(TIMING_FORMAT_DATETIME);
        }

        public static string ToTimingString(this TimeSpan ts)
        {
            return ts.ToString(TIMING_FORMAT_TIMESPAN);
        }

        public static string ToShortTimingString(this TimeSpan ts)
        {
            // Writes TotalSeconds with the current culture's default double formatting, so 1.5
            // seconds gives "1.5".
            return $"{ts.TotalSeconds}";
        }

        public static string ToLongTimingString(this DateTime dt)
        {
            return dt.ToString(LONG_TIMING_FORMAT);
        }

        public static DateTime ConvertToDateTimeUtc(this DateTimeOffset offset)
        {
            // The returned DateTime has Kind set to Utc.
            return offset.ToUniversalTime().UtcDateTime;
        }
    }
}
