// Stands in for Xamarin.Essentials Geolocation. This machine has no GPS: its position is the one
// set in the environment variable QUAVIVIO_LOCATION ("latitude,longitude[,altitude]", invariant
// culture); without it location is off and a request fails as on a device with location disabled.
using System;
using System.Globalization;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum GeolocationAccuracy
    {
        Default = 0,
        Lowest = 1,
        Low = 2,
        Medium = 3,
        High = 4,
        Best = 5
    }

    public class GeolocationRequest
    {
        public GeolocationRequest(GeolocationAccuracy accuracy, TimeSpan timeout)
        {
            DesiredAccuracy = accuracy;
            Timeout = timeout;
        }

        public GeolocationAccuracy DesiredAccuracy { get; set; }

        public TimeSpan Timeout { get; set; }
    }

    public class Location
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double? Altitude { get; set; }
        public double? Accuracy { get; set; }
        public DateTimeOffset Timestamp { get; set; }
    }

    public static class Geolocation
    {
        public static Task<Location> GetLocationAsync(GeolocationRequest request)
        {
            var parts = Environment.GetEnvironmentVariable("QUAVIVIO_LOCATION")?.Split(',');
            if (parts == null || parts.Length < 2)
                throw new FeatureNotEnabledException("Location services are not enabled on this machine.");
            return Task.FromResult(new Location
            {
                Latitude = double.Parse(parts[0], CultureInfo.InvariantCulture),
                Longitude = double.Parse(parts[1], CultureInfo.InvariantCulture),
                Altitude = parts.Length > 2 ? double.Parse(parts[2], CultureInfo.InvariantCulture) : (double?)null,
                Timestamp = DateTimeOffset.UtcNow
            });
        }
    }
}
