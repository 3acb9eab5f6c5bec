/*
 * Contract for a device event source that can be started and stopped.
 */
namespace GarmeRia.Device.Services
{
    internal interface IDeviceEvent
    {
        void StartEvent();
        void StopEvent();
    }
}
