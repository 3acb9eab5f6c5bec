/*
 * Lists the device event kinds; network connectivity is the only one.
 */
namespace GarmeRia.Device.Services.DeviceEvents
{
    public enum DeviceEventType
    {
        NetworkConnectivity = 0
    }
}
