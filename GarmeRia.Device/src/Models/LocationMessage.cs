/*
 * An immutable location message that pairs a Location with the UTC time it was taken and an
 * optional provider name.
 */
using System;
using GarmeRia.Core.Extensions;
using GarmeRia.Messaging.Common;

namespace GarmeRia.Device.Models
{
	public class LocationMessage : MessageBase
	{
        public LocationMessage(LocationMessage e) : this (e.AtUtc, e.Location, e.Provider)
        { }

        public LocationMessage(DateTime at, Location location, string provider = null)
		{
			AtUtc     = at;
			Location = location;
			Provider = provider;
		}


		public DateTime AtUtc { get; }

		public Location Location { get; }

		public string Provider { get; }

		/// <summary>
		/// Measured against DateTime.UtcNow, so this is only meaningful when AtUtc really holds a
		/// UTC time.
		/// </summary>
		public TimeSpan EllapsedTime => DateTime.UtcNow - AtUtc;

		/// <summary>
		/// A null provider is printed as "unknown".
		/// </summary>
		public string ToLongString() => $"{AtUtc.ToLongTimeString()}({Provider ?? "unknown"}) {Location} ";
	}
}
