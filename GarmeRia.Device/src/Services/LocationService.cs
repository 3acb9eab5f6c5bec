using GarmeRia.Core;
using GarmeRia.Messaging.Common.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GarmeRia.Device.Models;
using GarmeRia.Device.Extensions;
using Plugin.Geolocator.Abstractions;

namespace GarmeRia.Device.Services
{
	/// <summary>
	/// Keeps the most recent location and error, plus a rolling history of location messages, and
	/// rebroadcasts each one through its events and the messaging service.
	/// </summary>
	public class LocationService : ILocationService, ILocationRetriever, ILocationListener, ILocationErrorListener
	{
		#region Private Properties

		private ILocationRetriever _locationRetriever;

		private LocationErrorMessage _locationErrorEvent;
		private LocationMessage _locationEvent;

		private IGeolocator Locator = Plugin.Geolocator.CrossGeolocator.Current;
		private IMessagingService _msgService;

		private readonly RollingList<LocationMessage> _locationEvents;

		#endregion

		#region Ctor

		public LocationService(ILocationRetriever locationRetriever)
		{
			_locationRetriever = locationRetriever;
			// The history keeps at most 100 messages, so GetLatestLocationEvents never returns
			// more than that.
			_locationEvents = new RollingList<LocationMessage>(100);
			// Sets the plugin's desired accuracy to 250 on the shared CrossGeolocator instance, so
			// it applies to every position request made through Locator.
			Locator.DesiredAccuracy = 250;
        }

		#endregion

		#region Last Known Location

		/// <summary>
		/// If a location error has not occured it will return null
		/// </summary>
		public LocationErrorMessage GetLastLocationErrorEvent() { return _locationErrorEvent; }
		/// <summary>
		/// Returns the last location event, falling back on the Locator's last known location
		/// </summary>
		/// <returns>Null if there have been no Location received</returns>
		public LocationMessage GetLastLocationEvent()
		{
			if(_locationEvent != null)
			{
				Log.Info("LocationService.GetLastLocationEvent Picking Application last known location event");
				return _locationEvent;
			} 

			Log.Info("LocationService.GetLastLocationEvent Picking LocationManager last known location event");
			// Blocks on the async call through .Result, so calling this on a thread that the
			// awaited call needs can stall. A null from the platform leaves _locationEvent null
			// and nothing is added.
			_locationEvent = Locator.GetLastKnownLocationAsync().Result?.ToLocationMessage();
			if (_locationEvent != null) _locationEvents.Add(_locationEvent);
			// Returns the newest entry in the history, or null if no location has ever been
			// received.
			return _locationEvents.LastOrDefault();
		}

		public List<LocationMessage> GetLatestLocationEvents()
		{
			return _locationEvents.ToList();
		}

		#endregion

		#region Operations

		//Timeout tells us how quickly we will have the location value updated/returned.
		//requestIfMissing will request a value if we don't have one yet
		public async Task<LocationMessage> GetLastLocationEventAsync(TimeSpan? timeout = null, bool requestIfMissing = true, string guid = null)
		{
			Log.Info($"{nameof(LocationService)}.{nameof(GetLastLocationEventAsync)}({timeout?.ToString() ?? "null"}, {requestIfMissing}) - {guid}");
			LocationMessage location = GetLastLocationEvent();
			// A stored location counts as stale when there is none, when no timeout is given, or
			// when it is older than the timeout. With no timeout, this path always requests a live
			// position when requestIfMissing is true.
			if (location == null || !timeout.HasValue || location.EllapsedTime > timeout)
			{
				Log.Info($"{nameof(LocationService)}.{nameof(GetLastLocationEventAsync)}({timeout?.ToString() ?? "null"}, {requestIfMissing}) - {guid} Using LocationManager last known location");
			}

			if (location == null || !timeout.HasValue || location.EllapsedTime > timeout)
			{
				if (requestIfMissing)
				{
					Log.Info($"{nameof(LocationService)}.{nameof(GetLastLocationEventAsync)}({timeout?.ToString() ?? "null"}, {requestIfMissing}) - {guid} Using LocationManager live location");
					// The same timeout is passed on as the live request's timeout. A null position
					// yields a null result.
					location = (await Locator.GetPositionAsync(timeout))?.ToLocationMessage();
				}
				else
				{
					Log.Warning($"{nameof(LocationService)}.{nameof(GetLastLocationEventAsync)}({timeout?.ToString() ?? "null"}, {requestIfMissing}) - {guid} Locator.GetLastKnownLocationAsync is timed out. Returning null");
					return null;
				}
			}

			return location;
		}
        public async Task<LocationResponse> GetLocationAsync(Models.LocationAccuracy accuracy = Models.LocationAccuracy.Default,
                                            TimeSpan? timeout = null, System.Threading.CancellationToken? token = null)
        {
            Log.Info($"{nameof(LocationService)}.{nameof(GetLocationAsync)}({accuracy}, {timeout?.ToString() ?? "null"})");
            // Unlike GetLastLocationEventAsync, this has no null check, so a null position reaches
            // ToLocationResponse. The accuracy argument is only logged.
            var position = (await Locator.GetPositionAsync(timeout, token)).ToLocationResponse();
            return position;
        }



		#endregion

		#region Location Event Handling

		/// <summary>
		/// Sets the internal LocationEvent value and broadcasts the event
		/// </summary>
		/// <param name="location"></param>
		public void OnLocation(LocationMessage location)
		{
			_locationEvent = location;
			_locationEvents.Add(_locationEvent);
			// Subscribers are notified before the messaging service, and both get the same
			// instance that was stored.
			LocationMessageHandler?.Invoke(this, location);
			_msgService?.Send(location);
		}

		/// <summary>
		/// Sets the internal LocationErrorEvent value and broadcasts the event
		/// </summary>
		/// <param name="error"></param>
		public void OnLocationError(LocationErrorMessage error)
		{
			Log.Warning($"LocationError {error.Error}");
			_locationErrorEvent = error;
			LocationErrorMessageHandler?.Invoke(this, error);
			_msgService?.Send(error);
		}

		#endregion

		#region ILocationService Bindings 

		/// <summary>
		/// Broadcasts location events
		/// </summary>
		public event EventHandler<LocationMessage> LocationMessageHandler;

		/// <summary>
		/// Broadcasts location error events
		/// </summary>
		public event EventHandler<LocationErrorMessage> LocationErrorMessageHandler;

		public bool IsServiceRunning => Locator.IsListening;
		public bool IsLocationEnabled => Locator.IsGeolocationEnabled;
		// Invokes the app specific mechanism of opening the location settings page
		public bool OpenLocationSettings() { return _locationRetriever?.OpenLocationSettings() ?? false; }

		/// <summary>
		/// Starts the Locator listening for location updates
		/// </summary>
		/// <param name="msgService"></param>
		public async Task<bool> StartServiceAsync(IMessagingService msgService = null)
		{
			if (IsServiceRunning) return true;

			// A null argument keeps the messaging service set by an earlier call instead of
			// clearing it.
			_msgService = msgService ?? _msgService;

			var settings = new ListenerSettings { AllowBackgroundUpdates = true };
			// Requests updates every 5 seconds with a minimum distance of 0, so every fix is
			// reported.
			var started = await Locator.StartListeningAsync(TimeSpan.FromSeconds(5), 0, false, settings);
			// The handler is attached only after a successful start, and StopServiceAsync detaches
			// it only after a successful stop. This pairing keeps the handler from being attached
			// twice.
			if (started) Locator.PositionChanged += Locator_PositionChanged;
			return started;
		}

		/// <summary>
		/// Shuts down the location service without releasing it.
		/// </summary>
		public async Task<bool> StopServiceAsync()
		{
			var stopped = await Locator.StopListeningAsync();
			if (stopped) Locator.PositionChanged -= Locator_PositionChanged;
			return stopped;
		}

		#endregion ILocationService Bindings

		#region Locator Events

		private void Locator_PositionChanged(object sender, PositionEventArgs e)
		{
			// Drops positions that arrive after listening has stopped.
			if (!this.IsServiceRunning) return;

			if (e.Position == null) return;

			var result = e.Position.ToLocationMessage("gps");

			Log.Info("Location Event: " + result.ToLongString());

			OnLocation(result);
		}

		#endregion
	}
}
