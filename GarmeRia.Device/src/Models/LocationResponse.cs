/*
 * Pairs a location result with a location error.
 */
namespace GarmeRia.Device.Models
{
    public class LocationResponse
    {
        public LocationResponse()
        {
                
        }

        public Location Location { get; set; }
        public LocationError Error { get; set; }
    }
}
