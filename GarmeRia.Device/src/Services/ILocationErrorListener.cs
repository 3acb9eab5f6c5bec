/*
 * Callback contract invoked with each location error message.
 */
using GarmeRia.Device.Models;

namespace GarmeRia.Device.Services
{
    public interface ILocationErrorListener
    {
        void OnLocationError(LocationErrorMessage error);
    }
}
