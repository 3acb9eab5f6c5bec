/*
 * Carries a width and a height as doubles, either of which may be null.
 */
namespace GarmeRia.Package.Survey.Models
{
    public class DeviceInfo
    {
        public double? Width { get; set; }
        public double? Height { get; set; }
    }
}
