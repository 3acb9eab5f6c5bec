/*
 * Defines the messages that device event sources send through the messaging service: an abstract
 * base, plus concrete messages for a change in network connectivity and for a phone call status.
 */
using GarmeRia.Core;
using GarmeRia.Messaging.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarmeRia.Device.Services.DeviceEvents
{
    public abstract class DeviceEventMessage : MessageBase
    {

    }

	public class DeviceEventNetworkConnectivityMessage : DeviceEventMessage
    {
		public DeviceEventNetworkConnectivityMessage(bool hasInternet, string networkAccess, IEnumerable<string> profiles)
		{
			HasInternet = hasInternet;
			NetworkAccess = networkAccess;
			// ToList takes a snapshot of the profiles sequence, so later changes to the source are
			// not seen; a null sequence makes this throw.
			Profiles = profiles.ToList();
		}

		public bool HasInternet { get; }
		public string NetworkAccess { get; }
		public IList<string> Profiles { get; }
	}

	public class DeviceEventPhoneCallStatus : DeviceEventMessage
	{
        /// <summary>
        /// The raw int is cast to CallEvent without a range check.
        /// </summary>
        public DeviceEventPhoneCallStatus(DateTime timeUtc, int status) : this (timeUtc, (CallEvent) status)
        {
        }

        public DeviceEventPhoneCallStatus(DateTime timeUtc, CallEvent status)
		{
			TimeUtc = timeUtc;
			Status = status;
		}

		public DateTime TimeUtc { get; private set; }

		public CallEvent Status { get; private set; }
	}
}
