using System;


namespace GarmeRia.Network.Common.Models
{
    /// <summary>
    /// Compares a server timestamp against the local request and response times to judge whether
    /// the device clock can be trusted.
    /// </summary>
    public class TimeVariance
    {
        /// <summary>
        /// Returns true when the server time is not strictly between start and end; equal
        /// timestamps count as out of bounds.
        /// </summary>
        public static bool CalculateOutOfBounds(DateTime start, DateTime end, DateTime server)
        {
            // Throws ArgumentException when start is after end; start equal to end passes.
            VerifyCalculateParameters(start, end, server);

            // We are only checking request and response time. If server time falls 
            // Between request and response, then their local time could be correctly set
            // If the server time is outside the bounds of the request and response, then
            // their local timer is incorrect
            bool serverInRange =
                    start < server && server < end;

            return !serverInRange;
        }

        /// <summary>
        /// Returns the largest possible gap between device and server clocks, given the round trip.
        /// </summary>
        public static TimeSpan CalculateTimeOffset(DateTime start, DateTime end, DateTime server)
        {
            VerifyCalculateParameters(start, end, server);

            //We are going to calculate the time difference from server time against either 
            // start time or end time. ONLY ONE of the values comparing against server time
            // should fall within the bounds of the start time and end time. The other should
            // be outside the bounds

            TimeSpan maxOffset = TimeSpan.MaxValue;

            // Server before both local times: request 10:00:05, response 10:00:07, server 10:00:01
            // gives 6 seconds, measured from end.
            if (server < start
                && server < end)
            {
                maxOffset = end - server;
            }
            else if (server > start
                && server > end)
            {
                // Server after both local times: request 10:00:05, server 10:00:09 gives 4
                // seconds, measured from start.
                maxOffset = server - start;
            }
            else
            {
                //Start time and end time fall on either side of the server time
                // We want the larger of the two offsets

                TimeSpan offsetStart = server - start;
                TimeSpan offsetEnd = end - server;

                // Server inside the window: request 10:00:00, server 10:00:01, response 10:00:04
                // gives the larger gap, 3 seconds.
                maxOffset = offsetStart > offsetEnd ? offsetStart : offsetEnd;
            }

            return maxOffset;
        }

        public DateTime RequestTimeUtc { get; set; }
        public DateTime ResponseTimeUtc { get; set; }
        public DateTime ServerTimeUtc { get; set; }
        public bool OutOfBounds { get; set; }
        public TimeSpan Uncertainty { get; set; }

        /// <summary>
        /// Only the ordering of start and end is checked; server may take any value.
        /// </summary>
        private static void VerifyCalculateParameters(DateTime start, DateTime end, DateTime server)
        {
            if (start > end)
            {
                throw new ArgumentException("start needs to be before end");
            }
        }

        /// <summary>
        /// The default format uses a 12-hour clock without AM/PM, so morning and evening times
        /// print alike.
        /// </summary>
        public string ToPrettyString(char lineBreak = '\n', string format = "MM/dd/yy hh:mm:ss.fffffff")
        {
            string text =
                $"{nameof(TimeVariance)}:{lineBreak}" +
                $"{nameof(RequestTimeUtc)} = {RequestTimeUtc.ToString(format)}{lineBreak}" +
                $"{nameof(ServerTimeUtc)} = {ServerTimeUtc.ToString(format)}{lineBreak}" +
                $"{nameof(ResponseTimeUtc)} = {ResponseTimeUtc.ToString(format)}{lineBreak}" +
                $"{nameof(OutOfBounds)} = {OutOfBounds}{lineBreak}" +
                $"{nameof(Uncertainty)} = {Uncertainty}";

            return text;
        }
    }
}
