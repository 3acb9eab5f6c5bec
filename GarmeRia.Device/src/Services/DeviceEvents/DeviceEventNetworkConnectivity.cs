/*
 * Watches the platform connectivity state and sends a DeviceEventNetworkConnectivityMessage only
 * when internet reachability or the set of connection profiles differs from what was last seen.
 * The constructor seeds both cached values from the current state. StartEvent subscribes to
 * Connectivity.ConnectivityChanged and StopEvent unsubscribes; if either step fails, it is logged,
 * not thrown. Each changed event updates the cached values before the message is built, so the
 * message carries the new state.
 */
using GarmeRia.Core;
using GarmeRia.Messaging.Common.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;

namespace GarmeRia.Device.Services.DeviceEvents
{
    public class DeviceEventNetworkConnectivity : IDeviceEvent
    {
		private readonly IMessagingService _msgService;

		private bool _hasInternetConnection;
		private IEnumerable<ConnectionProfile> _connectionProfiles;

		public DeviceEventNetworkConnectivity(IMessagingService msgService) 
		{
			_msgService = msgService;
			// Seeding here means the first event is compared with the state at construction.
			_hasInternetConnection = HasInternetConnection(Connectivity.NetworkAccess);
			_connectionProfiles = Connectivity.ConnectionProfiles?.ToList();
		}

		public void StartEvent()
		{
			try
			{
				// Each call adds another subscription, and StopEvent removes one per call.
				Connectivity.ConnectivityChanged += ConnectivityHasChanged;
			}
			catch (Exception e)
			{
				Log.Warning("Unable to start network connectivity monitoring", e);
			}
		}

		public void StopEvent()
		{
			try
			{
				Connectivity.ConnectivityChanged -= ConnectivityHasChanged;
			}
			catch (Exception e)
			{
				Log.Warning("Unable to stop network connectivity monitoring", e);
			}
		}

		private void ConnectivityHasChanged(object sender, ConnectivityChangedEventArgs eventArgs)
		{
			//Check if we changed
			var internetHasChanged = InternetConnectionHasChanged(eventArgs.NetworkAccess);
			// Both checks are computed before the OR so that each updates its own cached value;
			// written as one short-circuit expression, a change in internet would leave
			// _connectionProfiles stale.
			var profileHasChanged = ProfilesHaveChanged(eventArgs.ConnectionProfiles);
			if (internetHasChanged || profileHasChanged)
			{
				//Broadcast something
				_msgService.Send(new DeviceEventNetworkConnectivityMessage(_hasInternetConnection,
				                                                           eventArgs.NetworkAccess.ToString(),
				                                                           _connectionProfiles.Select(p => p.ToString())));
			}
		}

		
		private bool InternetConnectionHasChanged(NetworkAccess networkAccess)
		{
			var currentInternet = HasInternetConnection(networkAccess);
			if(currentInternet != _hasInternetConnection)
			{
				_hasInternetConnection = currentInternet;
				return true;
			}

			return false;
		}

		private bool ProfilesHaveChanged(IEnumerable<ConnectionProfile> profiles)
		{
			bool changed = false;
			// Two nulls count as unchanged, and exactly one null counts as changed.
			if (profiles == null && _connectionProfiles == null)
			{
				changed = false;
			}
			else if(profiles == null && _connectionProfiles != null)
			{
				changed = true;
			}
			else if(profiles != null && _connectionProfiles == null)
			{
				changed = true;
			}
			else if(profiles.Count() != _connectionProfiles.Count())
			{
				changed = true;
			}
			else
			{
				foreach(var conn in profiles)
				{
					if (_connectionProfiles.Contains(conn) == false)
					{
						changed = true;
						break;
					}
				}
			}

			// The cache is replaced only on a change, with a copied list, or null.
			if (changed) _connectionProfiles = profiles?.ToList();
			return changed;
		}

		internal static bool HasInternetConnection(NetworkAccess networkAccess)
		{
			Log.Info($"NetworkAccess {networkAccess}");
			// ConstrainedInternet counts as internet, and Local does not.
			switch (networkAccess)
			{
				case NetworkAccess.Unknown:
				case NetworkAccess.None:
				case NetworkAccess.Local:
					{
						return false;
					}
				case NetworkAccess.ConstrainedInternet:
				case NetworkAccess.Internet: 
				{
					return true;
				}
			}
			// Any NetworkAccess value not listed above is logged as an error and treated as no
			// internet.
			Log.Error($"NetworkAccess not accounted for {networkAccess}");
			return false;
		}
    }
}
