using GarmeRia.Device.Models;
using GarmeRia.Messaging.Common.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GarmeRia.Device.Services
{
    /// <summary>
    /// Interface for the location service. Location service is started via platform (Native) specific
    /// code and pushes the data via messages to C#.  See LocationManagerAndroid to see how this is done.
    /// </summary>
    public interface ILocationService : ILocationRetriever
    {
        /// <summary>
        /// Raised when we have a location event
        /// </summary>
        event EventHandler<LocationMessage> LocationMessageHandler;

        /// <summary>
        /// Raised when we have the most recent location is to old
        /// and we need to wait for a new one
        /// </summary>
        event EventHandler<LocationErrorMessage> LocationErrorMessageHandler;

        /// <summary>
        /// Location manager may be running using messaging service (Messaging between Native <-> C#)
        /// </summary>
        bool IsServiceRunning { get; }

        /// <summary>
        /// Start the location service and start polling for updates off <paramref name="msgService"/>
        /// if started. If <paramref name="msgService"/> is null then we only retrieve data when
        /// method <see cref="ILocationRetriever.GetLocationAsync"/> is called
        /// </summary>
        /// <param name="msgService">Optional message service</param>
        /// <returns></returns>
        Task<bool> StartServiceAsync(IMessagingService msgService = null);

        /// <summary>
        /// Stop the location service incase our messaging service is running
        /// </summary>
        /// <returns></returns>
        Task<bool> StopServiceAsync();

        /// <summary>
        /// Get the most recent location event that was captured from the location service
        /// </summary>
        /// <returns></returns>
        LocationErrorMessage GetLastLocationErrorEvent();

        /// <summary>
        /// Get the most recent location event that was captured from the location service
        /// </summary>
        /// <returns></returns>
        LocationMessage GetLastLocationEvent();

        /// <summary>
        /// Get all the location events within the cache timeout in the locationManager 
        /// The location manager counts down from the most recent location event, replacing 
        /// the current value if it is older register
        /// </summary>
        /// <returns>List of locations within the cache timeout period</returns>
        List<LocationMessage> GetLatestLocationEvents();


        /// <summary>
        /// Get the current location event and request a new one if not available within the timeout
        /// </summary>
        /// <param name="timeout">Timeout period which we should wait for a successful location.  if negative value or 0 is passed we don't require upto date value</param>
        /// <param name="requestIfMissing">If current location doesn't exist request one</param>
        /// <param name="guid">If its null then the service will generate one and return it, otherwise it will use the guid provided</param>
        /// <returns>Tuple with the first part being the location event and then guid of the request associated with retrieval. This guid does not match the Event GUID</returns>
        Task<LocationMessage> GetLastLocationEventAsync(TimeSpan? timeout = null, bool requestIfMissing = true, string guid = null);
    }
}
