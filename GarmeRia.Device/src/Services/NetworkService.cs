/*
 * Reports whether internet is reachable, by passing the current Connectivity.NetworkAccess to the
 * shared classification in DeviceEventNetworkConnectivity.
 */
using System.Net;
using Xamarin.Essentials;
using GarmeRia.Core;

using GarmeRia.Device.Services.DeviceEvents;

namespace GarmeRia.Device.Services
{
    public class NetworkService
    {
		public bool HasInternet => DeviceEventNetworkConnectivity.HasInternetConnection(Connectivity.NetworkAccess);

        public NetworkService()
        {

        }
    }
}
