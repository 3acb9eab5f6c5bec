/*
 * Callback contract invoked with each location message.
 */
using GarmeRia.Device.Models;

namespace GarmeRia.Device.Services
{
    public interface ILocationListener
    {
        void OnLocation(LocationMessage location);
    }
}
