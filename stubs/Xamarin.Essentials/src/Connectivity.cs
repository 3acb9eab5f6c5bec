// Stands in for Xamarin.Essentials.Connectivity: this machine counts as connected to the internet;
// the profiles are its network interfaces that are up, and an address change raises the event.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

namespace Xamarin.Essentials
{
    public enum NetworkAccess
    {
        Unknown = 0,
        None = 1,
        Local = 2,
        ConstrainedInternet = 3,
        Internet = 4
    }

    public enum ConnectionProfile
    {
        Unknown = 0,
        Bluetooth = 1,
        Cellular = 2,
        Ethernet = 3,
        WiFi = 4
    }

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public ConnectivityChangedEventArgs(NetworkAccess access, IEnumerable<ConnectionProfile> connectionProfiles)
        {
            NetworkAccess = access;
            ConnectionProfiles = connectionProfiles;
        }

        public NetworkAccess NetworkAccess { get; }

        public IEnumerable<ConnectionProfile> ConnectionProfiles { get; }
    }

    public static class Connectivity
    {
        private static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChangedInternal;

        /// <summary>
        /// Always Internet in this stub, whatever the network; Xamarin.Essentials reports the
        /// device's actual access.
        /// </summary>
        public static NetworkAccess NetworkAccess => NetworkAccess.Internet;

        public static IEnumerable<ConnectionProfile> ConnectionProfiles =>
            NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(n => n.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 ? ConnectionProfile.WiFi : ConnectionProfile.Ethernet)
                .Distinct()
                .ToList();

        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged
        {
            add
            {
                if (ConnectivityChangedInternal == null)
                    NetworkChange.NetworkAddressChanged += OnAddressChanged;
                ConnectivityChangedInternal += value;
            }
            remove
            {
                ConnectivityChangedInternal -= value;
                if (ConnectivityChangedInternal == null)
                    NetworkChange.NetworkAddressChanged -= OnAddressChanged;
            }
        }

        private static void OnAddressChanged(object sender, EventArgs e)
            => ConnectivityChangedInternal?.Invoke(null, new ConnectivityChangedEventArgs(NetworkAccess, ConnectionProfiles));
    }
}
