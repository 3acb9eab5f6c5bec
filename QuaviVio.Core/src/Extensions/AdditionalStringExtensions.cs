/*
 * Formats a TimeSpan as text in its largest fitting unit, checking seconds, minutes, hours, then
 * days; 90 seconds, for example, yields "1 minutes".
 */
using System;

namespace QuaviVio.Core.Extensions
{
    public static class AdditionalStringExtensions
    {
        public static string ToHumanReadableLargestUnit(this TimeSpan t)
        {
            if (t.TotalSeconds <= 1) { return $@"{t:s\.ff} seconds"; }
            if (t.TotalMinutes <= 1) { return $@"{t:%s} seconds"; }
            if (t.TotalHours <= 1) { return $@"{t:%m} minutes"; }
            if (t.TotalDays <= 1) { return $@"{t:hh\:mm} hours"; }
            return $@"{t:%d} days";
        }
    }
}
