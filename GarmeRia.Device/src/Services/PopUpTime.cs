/*
 * Display length for a device popup: short or long.
 */
namespace GarmeRia.Device.Services
{
    public enum PopUpTime
    {
        SHORT = 0,
        LONG = 1
    }
}
