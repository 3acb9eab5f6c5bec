using GarmeRia.Device.Models;
using System.Threading.Tasks;
using System;
using System.Threading;

namespace GarmeRia.Device.Services
{
    /// <summary>
    /// One-off location lookup; continuous polling belongs to ILocationService.
    /// </summary>
    public interface ILocationRetriever
    {
        /// <summary>
        /// Whether location is currently enabled, so a lookup can be skipped or settings offered
        /// first.
        /// </summary>
        bool IsLocationEnabled { get; }

        /// <summary>
        /// Attempt to show application location settings for the phone, if supported, otherwise shows the phone's general settings
        /// </summary>
        bool OpenLocationSettings();

        /// <summary>
        /// Location manager may be running using messaging service (Messaging between Native <-> C#)
        /// This will retrieve the last known location event or it will request a new event if
        /// none are available.   Will use default timeout period or the timeout period passed in the request
        /// object.
        /// 
        /// Will not poll for location updates, for that use StartServiceAsync
        /// </summary>
        /// <returns>Value of the current location event or request for a new location</returns>
        /// 
        Task<LocationResponse> GetLocationAsync(LocationAccuracy accuracy = LocationAccuracy.Default, TimeSpan? timeout = default, CancellationToken? token = default);
    }
}
