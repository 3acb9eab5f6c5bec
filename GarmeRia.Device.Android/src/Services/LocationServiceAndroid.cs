using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using GarmeRia.Device.Android.Services;
using GarmeRia.Device.Models;
using GarmeRia.Device.Services;
using GarmeRia.Core;
using GarmeRia.Device.Android.Extensions;
using GarmeRia.Device.Extensions;
using GarmeRia.Messaging.Common.Model;
using GarmeRia.Messaging.Common.Services;

namespace GarmeRia.Device.Android.Services
{
    public class LocationServiceAndroid : LocationRetrieverAndroid, ILocationService, ILocationListener, ILocationErrorListener
    {
        /// <summary>
        /// The lock only guards creating the shared implementation; the start, stop and fallback
        /// code does not take it.
        /// </summary>
        private static object _locationServiceLock = new object();
        //Process level one location message
        private static LocationErrorMessage _locationErrorEvent = null;
        private static LocationMessage _locationEvent = null;

        private static ILocationServiceLocation _locationServiceLocation;

        private IMessagingService _msgService;


        /// <summary>
        /// If the service is running then location events will be raised
        /// </summary>
        public bool IsServiceRunning
        {
            get
            {
                return _locationServiceLocation?.IsRunning ?? false;
            }
        }

        public override bool IsLocationEnabled
        {
            get
            {
                return _locationServiceLocation?.IsEnabled ?? false;
            }
        }

        /// <summary>
        /// Sets the location service type
        /// </summary>
        public LocationServiceAndroid() : base()
        {
            lock (_locationServiceLock)
            {
                //One location implementation is shared by all instances
                //the location implementation depends on the installed services
                if (_locationServiceLocation == null)
                {
                    // Google Play Services gives the fused provider; without it the system
                    // LocationManager is used.
                    if (global::Android.App.Application.Context.IsGooglePlayServicesInstalled())
                    {
                        Log.Info($"Using LocationServiceLocationServicesFused");
                        _locationServiceLocation = new LocationServiceLocationServicesFused();
                    }
                    else
                    {
                        Log.Info($"Using LocationServiceLocationManager");
                        _locationServiceLocation = new LocationServiceLocationManager();
                    }
                }
            }
        }

        /// <summary>
        /// Start this service
        /// </summary>
        public async Task<bool> StartServiceAsync(IMessagingService msgService = null)
        {
            if (IsServiceRunning)
            {
                return true;
            }

            bool successful = true;

            // if msgService provided then update the messaging service for background location access
            _msgService = msgService ?? _msgService;

            // Register this with the location service implementation inorder to obtain location callbacks
            _locationServiceLocation.SetLocationListener(this);
            _locationServiceLocation.SetLocationErrorListener(this);

            var result = await _locationServiceLocation.StartLocationListeningAsync();
            successful = result;

            // The fallback happens only from the fused provider, so the recursion runs at most
            // once; a manager failure simply returns false.
            if (!successful && _locationServiceLocation is LocationServiceLocationServicesFused)
            {
                //Failed to use fuses location use manager location instead
                Log.Error("Switching from LocationServiceLocationServicesFused to LocationServiceLocationManager because StartLocationListeningAsync failed.");
                // Replacing the shared instance affects all instances, and the failed fused
                // instance is not stopped or cleared.
                _locationServiceLocation = new LocationServiceLocationManager();
                return await StartServiceAsync(msgService);
            }

            return successful;
        }

        /// <summary>
        /// Stop this service
        /// </summary>
        /// <returns></returns>
        public async Task<bool> StopServiceAsync()
        {
            if (!IsServiceRunning)
            {
                return true;
            }

            bool successful = false;

            var result = await _locationServiceLocation.StopLocationListeningAsync();
            successful = result;

            //successful implementation of stoping remove the listener
            if (successful)
            {
                _locationServiceLocation.ClearLocationErrorListener();
                _locationServiceLocation.ClearLocationListener();
            }

            return successful;
        }

        /// <summary>
        /// Gets the last location error event.
        /// </summary>
        /// <returns>The last error.</returns>
        public LocationErrorMessage GetLastLocationErrorEvent()
        {
            return _locationErrorEvent;
        }

        public LocationMessage GetLastLocationEvent()
        {
            //Note: ignore IsServiceRunning as it means LocationListening and does not indicate location retrival.
            return _locationEvent;
        }

        public List<LocationMessage> GetLatestLocationEvents()
        {
            throw new NotImplementedException();
        }

        public async Task<LocationMessage> GetLastLocationEventAsync(TimeSpan? timeout, bool requestIfMissing = true, string guid = null)
        {
            if (string.IsNullOrEmpty(guid))
            {
                // A missing guid is replaced with a new one, which is not used further here.
                guid = Guid.NewGuid().ToString();
            }

            // A request is made only when no location has ever been received; a stale cached
            // location is returned as it is.
            if (_locationEvent == null && requestIfMissing)
            {
                //No location event has been received to date, so request one
                var response = await GetLocationAsync(LocationAccuracy.Highest, timeout);
                if (response.IsSuccess())
                {
                    _locationEvent = response.ToLocationEvent();
                }
                else
                {
                    // On failure the cached location is still null, so null is returned and the
                    // error is kept for GetLastLocationErrorEvent.
                    _locationErrorEvent = response.ToLocationErrorEvent();
                }
            }
            return _locationEvent;
        }

        /// <summary>
        /// Called by the location implementation for each location event.
        /// It raises LocationMessageHandler and sends a message to all messaging listeners
        /// </summary>
        public void OnLocation(LocationMessage location)
        {
            //Update the last location event 
            _locationEvent = location;
            // Local event handlers run before the message is sent; the message is only sent once a
            // messaging service has been set.
            LocationMessageHandler?.Invoke(this, location);
            _msgService?.Send(location, MessagingThread.Ui);
        }

        /// <summary>
        /// Called by the location implementation for each location error.
        /// It raises LocationErrorMessageHandler and sends a message to all messaging listeners
        /// </summary>
        public void OnLocationError(LocationErrorMessage error)
        {
            Log.Warning("LocationError " + error.Error.ToString());
            _locationErrorEvent = error;
            LocationErrorMessageHandler?.Invoke(this, error);
            _msgService?.Send(error, MessagingThread.Ui);
        }
        /// <summary>
        /// Occurs when this service STarts an location event.
        /// </summary>
        public event EventHandler<LocationMessage> LocationMessageHandler;

        /// <summary>
        /// Occurs when this service STarts an error event.
        /// </summary>
        public event EventHandler<LocationErrorMessage> LocationErrorMessageHandler;
    }
}
