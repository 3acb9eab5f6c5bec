/*
 * Contract shared by the Android location sources: callers register a listener and an error
 * listener, then start or stop updates, with each call reporting a bool.
 */
using System.Threading.Tasks;

namespace GarmeRia.Device.Android.Services
{
  public interface ILocationServiceLocation
  {
    bool IsRunning { get; }
    bool IsEnabled { get; }

    void ClearLocationListener();
    void SetLocationListener(Device.Services.ILocationListener listener);
    void ClearLocationErrorListener();
    void SetLocationErrorListener(Device.Services.ILocationErrorListener listener);
    Task<bool> StartLocationListeningAsync();
    Task<bool> StopLocationListeningAsync();
  }
}
