// Stands in for Plugin.Geolocator and Plugin.Geolocator.Abstractions (not served here).
// Only the members GarmeRia.Device calls. This machine has no GPS: its position is the one set in
// the environment variable QUAVIVIO_LOCATION ("latitude,longitude[,altitude]", invariant culture).
// Without it geolocation is off and no position is returned.
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Plugin.Geolocator.Abstractions;

namespace Plugin.Geolocator.Abstractions
{
    public class Position
    {
        public DateTimeOffset Timestamp { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Altitude { get; set; }
        public double Accuracy { get; set; }
    }

    public class PositionEventArgs : EventArgs
    {
        public PositionEventArgs(Position position)
        {
            Position = position;
        }

        public Position Position { get; }
    }

    public class ListenerSettings
    {
        public bool AllowBackgroundUpdates { get; set; }
    }

    public interface IGeolocator
    {
        double DesiredAccuracy { get; set; }
        bool IsGeolocationEnabled { get; }
        bool IsListening { get; }
        event EventHandler<PositionEventArgs> PositionChanged;
        Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false);
        Task<Position> GetLastKnownLocationAsync();
        Task<bool> StartListeningAsync(TimeSpan minimumTime, double minimumDistance, bool includeHeading = false, ListenerSettings listenerSettings = null);
        Task<bool> StopListeningAsync();
    }
}

namespace Plugin.Geolocator
{
    public static class CrossGeolocator
    {
        private static readonly Lazy<IGeolocator> _current = new Lazy<IGeolocator>(() => new GeolocatorImplementation());

        public static IGeolocator Current => _current.Value;
    }

    internal class GeolocatorImplementation : IGeolocator
    {
        private Timer _timer;
        private Position _last;

        public double DesiredAccuracy { get; set; } = 100;

        public bool IsGeolocationEnabled => Read() != null;

        public bool IsListening => _timer != null;

        public event EventHandler<PositionEventArgs> PositionChanged;

        /// <summary>
        /// The timeout and heading flag are ignored: the position is read at once from the
        /// environment, or is null when the variable is not set.
        /// </summary>
        public Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false)
        {
            token?.ThrowIfCancellationRequested();
            var position = Read();
            if (position != null) _last = position;
            return Task.FromResult(position);
        }

        /// <summary>
        /// Only positions this object has read count, where the plugin asks the device for its last
        /// fix.
        /// </summary>
        public Task<Position> GetLastKnownLocationAsync() => Task.FromResult(_last);

        public Task<bool> StartListeningAsync(TimeSpan minimumTime, double minimumDistance, bool includeHeading = false, ListenerSettings listenerSettings = null)
        {
            if (!IsGeolocationEnabled) return Task.FromResult(false);
            // The timer fires at once and then every minimumTime whether or not the position
            // moved; minimumDistance and the listener settings are ignored, where the plugin
            // reports a move only past that distance.
            _timer = new Timer(_ =>
            {
                var position = Read();
                if (position == null) return;
                _last = position;
                PositionChanged?.Invoke(this, new PositionEventArgs(position));
            }, null, TimeSpan.Zero, minimumTime);
            return Task.FromResult(true);
        }

        public Task<bool> StopListeningAsync()
        {
            _timer?.Dispose();
            _timer = null;
            return Task.FromResult(true);
        }

        private Position Read()
        {
            var parts = Environment.GetEnvironmentVariable("QUAVIVIO_LOCATION")?.Split(',');
            if (parts == null || parts.Length < 2) return null;
            return new Position
            {
                Timestamp = DateTimeOffset.UtcNow,
                Latitude = double.Parse(parts[0], CultureInfo.InvariantCulture),
                Longitude = double.Parse(parts[1], CultureInfo.InvariantCulture),
                Altitude = parts.Length > 2 ? double.Parse(parts[2], CultureInfo.InvariantCulture) : 0,
                Accuracy = DesiredAccuracy
            };
        }
    }
}
