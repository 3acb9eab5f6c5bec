using System;
using Android.Locations;
using GarmeRia.Device.Models;

namespace GarmeRia.Device.Android.Extensions
{
    public static class AndroidLocationExtensions
    {
        /// <summary>
        /// The location is assumed to not have been modified since event received
        /// The timestamp will be based upon the received date
        /// </summary>
        /// <param name="andLoc"></param>
        /// <param name="received"></param>
        /// <returns></returns>
        public static LocationMessage ToLocationEvent(this global::Android.Locations.Location andLoc, System.DateTime? received = null)
        {
            GarmeRia.Device.Models.Location location = GetGarmeRiaLocation(andLoc, received);
            // The event timestamp falls back to now when the converted location has no time.
            var location_event = new LocationMessage(
                location.Time.HasValue ?
                    location.Time.Value :
                    DateTime.UtcNow,
                location,
                andLoc?.Provider);
            return location_event;
        }

        /// <summary>
        /// With no start time the current UTC time is used, not the fix time.
        /// </summary>
        public static DateTime GetLocationTimeUtc(this global::Android.Locations.Location andLoc, DateTime? startTime)
        {            
            if (startTime.HasValue)
            {
                // Elapsed realtime is the amount of nanoseconds since the system was last booted, including deep sleep

                //nano to millisecond is 1000000
                long lastLocationMillis = andLoc.ElapsedRealtimeNanos / 1000000;
                // the start time is actually local based but won't matter since what is being added is a relative elapsed time
                var locationDateUtc = startTime.Value.ToUniversalTime();
                // The millisecond count is converted to ticks (100 ns units) before being added.
                return new DateTime(locationDateUtc.Ticks + lastLocationMillis * TimeSpan.TicksPerMillisecond);
            }
            else
            {
                return DateTime.UtcNow;
            }
        }

        public static GarmeRia.Device.Models.Location GetGarmeRiaLocation(this global::Android.Locations.Location andLoc, DateTime? recieved = null)
        {
            double? accuracy = andLoc.Accuracy;
            double latitude = andLoc.Latitude;
            double longitude = andLoc.Longitude;
            // The time is always set, because GetLocationTimeUtc falls back to now when no
            // received time is given.
            DateTime? time = andLoc.GetLocationTimeUtc(recieved);

            return new Models.Location
            {
                AccuracyMeters = accuracy,
                Latitude = latitude,
                Longitude = longitude,
                Time = time
            };
        }
    }
}
