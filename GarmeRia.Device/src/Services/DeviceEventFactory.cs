/*
 * Turns a DeviceEventType into a new device event object wired to the shared messaging service.
 * Only NetworkConnectivity is mapped, and each call builds a fresh instance.
 */
using GarmeRia.Core;
using GarmeRia.Device.Services.DeviceEvents;
using GarmeRia.Messaging.Common.Services;
using System;

namespace GarmeRia.Device.Services
{
    internal class DeviceEventFactory
    {
        private readonly IMessagingService _msgService;
        public DeviceEventFactory(IMessagingService msgService)
        {
            _msgService = msgService ?? throw new ArgumentNullException(nameof(msgService));
        }

        public IDeviceEvent GetDeviceEvent(DeviceEventType eventType)
        {
            switch (eventType)
            {
                case DeviceEventType.NetworkConnectivity:
                    return new DeviceEventNetworkConnectivity(_msgService);

                // Any other type is logged and yields null, so callers must check the result;
                // DeviceServiceBase skips storing a null event.
                default:
                    Log.Error($"No known constructor for type {eventType}.");
                    return null;
            }
        }
    }
}
