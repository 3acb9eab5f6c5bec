/*
 * Describes a sample reply, which is a list of numbers to call, each with demographics and a
 * state, plus metadata whose fields get default values at construction.
 */
using System;
using System.Collections.Generic;
using GarmeRia.Network.Common.Models;

namespace GarmeRia.Package.Survey.Network
{
    public class ResponseQuaviVioSample : Response
    {
        public List<QuaviVioSampleItem> SampleData { get; set; }
        public QuaviVioSampleMetadata Metadata { get; set; }
    }

    public class QuaviVioSampleItem
    {
        public long Id { get; set; }

        public long SampleHistoryId { get; set; }

        public string MobileNumber { get; set; }

        public IDictionary<string,string> Demographics { get; set; }

        public SampleStatus SampleState { get; set; }
    }

    public class QuaviVioSampleMetadata
    {
        public int SampleSize { get; set; }

        /// <summary>
        /// The default expiry is computed when the object is created, from the current UTC date.
        /// </summary>
        public DateTime? SampleExpiry { get; set; } = DateTime.UtcNow.MidnightUTC();

        public int SampleAllocationSize { get; set; } = 100;

        public int OperatorMinSampleFetch { get; set; } = 5;

        public int InterviewerMaxCallAttempts { get; set; } = 5;
    }

    internal static class DateTimeExtensions
    {
        public static DateTime MidnightUTC(this DateTime date)
        {
            // Takes the next calendar day of the input and subtracts the local zone's standard
            // offset, ignoring daylight saving. For example, in a UTC+2 zone an input of 10 March
            // gives 11 March 00:00 minus 2 hours, which is 10 March 22:00.
            var start = date.Date.AddDays(1);
            return start.Add(-TimeZoneInfo.Local.BaseUtcOffset);
        }
    }
}
