/*
 * Converts location data between the Xamarin.Essentials location, the Geolocator plugin position,
 * the app's own Location model and the LocationMessage, LocationErrorMessage and LocationResponse
 * wrappers. Most converters map a null source to null, while those starting from a response or
 * message read it directly. A LocationResponse splits into either a success message or an error
 * message based on its Error value, and the reverse converters rebuild a response from either one.
 */
using GarmeRia.Core.Extensions;
using GarmeRia.Device.Models;
using System;
using XamLocation = Xamarin.Essentials.Location;

namespace GarmeRia.Device.Extensions
{
    public static class LocationExtensions
    {
        /// <summary>
        /// Time holds the UTC form of the Xamarin timestamp, so the original offset is dropped.
        /// </summary>
        public static Location GetGarmeRiaLocation(this XamLocation xamLoc)
        {
			if (xamLoc == null)
				return null;
            
			return new Location
			{
				Latitude = xamLoc.Latitude,
				Longitude = xamLoc.Longitude,
				Altitude = xamLoc.Altitude,
				AccuracyMeters = xamLoc.Accuracy,
				Time = xamLoc.Timestamp.UtcDateTime
			};
        }

        /// <summary>
        /// A missing Time falls back to the current UTC time. A UTC DateTime gives a zero offset,
        /// while a Local or Unspecified one gets the local offset from DateTimeOffset.
        /// </summary>
        public static XamLocation GetXamarinLocation(this Location maLoc)
        {
			if (maLoc == null)
				return null;

			return new XamLocation
			{
                Latitude = maLoc.Latitude,
				Longitude = maLoc.Longitude,
				Altitude = maLoc.Altitude,
				Accuracy = maLoc.AccuracyMeters,
				Timestamp = new DateTimeOffset(maLoc?.Time != null ? maLoc.Time.Value : DateTime.UtcNow)
			};
		}

        /// <summary>
        /// Only position, altitude and accuracy carry over; the time is not passed and Error is not
        /// set here.
        /// </summary>
        public static LocationResponse ToLocationResponse(this Location maLoc)
        {
            if(maLoc == null)
                return null;

            return new LocationResponse
            {
                Location = new Location(maLoc.Latitude, maLoc.Longitude, maLoc.Altitude, maLoc.AccuracyMeters)
            };
        }
        public static LocationMessage ToLocationMessage(this Location maLoc)
        {
            if (maLoc == null)
                return null;

            // The same Location instance is reused and provider is null. A Local Time of 10:00 at
            // UTC+2 becomes 08:00 UTC.
            return new LocationMessage(maLoc.Time != null ? maLoc.Time.Value.ToUniversalTime() : DateTime.UtcNow, maLoc, null);
        }
        /// <summary>
        /// Unlike the Location overload, a new Location is built from the position fields and the
        /// caller's provider name is kept.
        /// </summary>
        public static LocationMessage ToLocationMessage(this Plugin.Geolocator.Abstractions.Position pos, string provider = null)
        {
            if (pos == null)
                return null;

            return new LocationMessage(pos.Timestamp.ConvertToDateTimeUtc(), new Location(pos.Latitude, pos.Longitude, pos.Altitude, pos.Accuracy), provider);
        }

        public static LocationMessage ToLocationMessage(this XamLocation xamLoc, string provider = null)
        {
            if (xamLoc == null)
                return null;

            return new LocationMessage(xamLoc.Timestamp.ConvertToDateTimeUtc(), new Location(xamLoc.Latitude, xamLoc.Longitude, xamLoc.Altitude, xamLoc.Accuracy), provider);
        }

        public static LocationResponse ToLocationResponse(this XamLocation xamLoc)
        {
            if (xamLoc == null)
                return null;

            return new LocationResponse
            {
                Location = new Location(xamLoc.Latitude, xamLoc.Longitude, xamLoc.Altitude, xamLoc.Accuracy)
            };
        }
        public static LocationResponse ToLocationResponse(this Plugin.Geolocator.Abstractions.Position xamLoc)
        {
            if (xamLoc == null)
                return null;

            return new LocationResponse
            {
                Location = new Location(xamLoc.Latitude, xamLoc.Longitude, xamLoc.Altitude, xamLoc.Accuracy)
            };
        }

        public static bool IsSuccess(this LocationResponse response)
        {
            // Success is the zero value of LocationError.
            return response.Error == LocationError.Success;
        }

        public static LocationResponse ToLocationResponse(this LocationMessage evt)
        {
            return new LocationResponse
            {
                Error = LocationError.Success,
                Location = evt.Location
            };
        }
        
        public static LocationResponse ToLocationResponse(this LocationErrorMessage errorEvt)
        {
            return new LocationResponse
            {
                Error = errorEvt.Error
            };
        }

        /// <summary>
        /// The message is stamped with the current UTC time, not the time of the fix. A failed
        /// response yields null, mirroring ToLocationErrorEvent.
        /// </summary>
        public static LocationMessage ToLocationEvent(this LocationResponse response)
        {
            if (response.Error == LocationError.Success)
                return new LocationMessage(DateTime.UtcNow, new Location(response.Location), null);
            else
                return null;
        }
        /// <summary>
        /// Only the error code carries over, so Message and Exception stay null.
        /// </summary>
        public static LocationErrorMessage ToLocationErrorEvent(this LocationResponse response)
        {
            if (response.Error != LocationError.Success)
                return new LocationErrorMessage(response.Error);
            else
                return null;
        }

	}
}
