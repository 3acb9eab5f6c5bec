/*
 * Represents a geographic fix: latitude and longitude are required, while altitude, accuracy in
 * meters and time are optional.
 */
using System;
using GarmeRia.Core.Extensions;

namespace GarmeRia.Device.Models
{
    public class Location
    {
        public Location()
        {

        }

		/// <summary>
		/// Copies only the coordinates, altitude and accuracy through the main constructor, so the
		/// copy's Time is null.
		/// </summary>
		public Location(Location l) : this(l.Latitude, l.Longitude, l.Altitude, l.AccuracyMeters) {}

		public Location(double latitude, double longitude, double? altitude = null, double? accuracyMeters = null)
		{
			Latitude     = latitude;
			Longitude    = longitude;
			AccuracyMeters    = accuracyMeters;
			Altitude     = altitude;
		}

		public DateTime? Time { get; set; }

		public double Latitude { get; set; }

		public double Longitude { get; set; }

		public double? AccuracyMeters { get; set; }

		public double? Altitude { get; set; }

		public override string ToString()
		{
			// With latitude 1.5, longitude 2.5, altitude 10, accuracy 5 and Time set, this builds
			// "<time> - 1.5, 2.5, 10 (5)".
			var stringValue = $"{Latitude}, {Longitude}";

			if (Altitude.HasValue)
				stringValue += $", {Altitude.Value}";

			if(Time.HasValue)
			{
				stringValue = Time.Value.ToLongTimingString() + " - " + stringValue;
			}
			if(AccuracyMeters.HasValue)
			{
				stringValue += $" ({AccuracyMeters.Value})";
			}

			return stringValue;
		}

    }
}
