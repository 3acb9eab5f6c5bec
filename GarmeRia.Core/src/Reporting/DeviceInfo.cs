/*
 * Plain holder for the device's OS, OS version, manufacturer and model.
 */
namespace GarmeRia.Core.Reporting
{
    public class DeviceInfo
    {
        public string OS { get; set; }
        public string Version { get; set; }
        public string Manufacturer { get; set; }
        public string Model { get; set; }
    }
}
