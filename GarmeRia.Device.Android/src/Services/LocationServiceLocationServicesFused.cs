/*
 * Delivers location fixes through the Google Play services fused provider. Start builds a
 * high-accuracy request and registers this callback with the shared client. OnLocationResult takes
 * the first location of each batch, converts it using the start time and forwards it to the app
 * listener. Stop removes the callback. IsRunning guards both calls, so a repeated start or stop
 * does nothing, and a failure in either one leaves the service marked as stopped.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using GarmeRia.Device.Android.Extensions;
using GarmeRia.Device.Models;
using Application = Android.App.Application;
using Log = GarmeRia.Core.Log;
using Task = System.Threading.Tasks.Task;

namespace GarmeRia.Device.Android.Services
{
  /// <summary>
  /// Extends LocationCallback so the fused client delivers results straight to this object.
  /// </summary>
  public class LocationServiceLocationServicesFused : global::Android.Gms.Location.LocationCallback, ILocationServiceLocation
  {
    private static readonly object _fusedLocationProviderLock = new object();
    private readonly Handler _uiHandler;
    /// <summary>
    /// One client is created lazily and shared by all instances; the constructor lock stops
    /// concurrent construction from creating two.
    /// </summary>
    private static global::Android.Gms.Location.IFusedLocationProviderClient _fusedLocationProviderClient;
    private Device.Services.ILocationListener _myLocationListener;
    private Device.Services.ILocationErrorListener _myLocationErrorListener;
    private DateTime? StartedTimeUtc;

    public bool IsRunning { get; private set; }

    /// <summary>
    /// Reads the system location switch from LocationManager and reports false when that service
    /// cannot be obtained.
    /// </summary>
    public bool IsEnabled
    {
      get
      {
        var lm = Application.Context.GetSystemService(Context.LocationService) as global::Android.Locations.LocationManager;
        if (lm == null) return false;
        return lm.IsLocationEnabled;
      }
    }

    public LocationServiceLocationServicesFused()
    {
      lock (_fusedLocationProviderLock)
      {
        if (_fusedLocationProviderClient == null)
        {
          _fusedLocationProviderClient = global::Android.Gms.Location.LocationServices.GetFusedLocationProviderClient(Application.Context);
        }
      }
    }

    public async Task<bool> StartLocationListeningAsync()
    {
      if (!IsRunning)
      {
        // Set before the await, so a second call made during registration sees the service running
        // and does not register again.
        IsRunning = true;
        try
        {
          var locationRequest = global::Android.Gms.Location.LocationRequest.Create();
          // Requests updates every 15 s, never faster than 15 s, for movements as small as 0.01 m.
          locationRequest.SetPriority(global::Android.Gms.Location.LocationRequest.PriorityHighAccuracy)
                         .SetInterval(15 * 1000)
                         .SetFastestInterval(15 * 1000)
                         .SetSmallestDisplacement(0.01f);

          await _fusedLocationProviderClient.RequestLocationUpdatesAsync(locationRequest, this, null);
          // The start time is recorded only once registration has succeeded.
          StartedTimeUtc = DateTime.UtcNow;
        }
        catch (Exception ex)
        {
          // Rolling the state back makes this call return false and lets a later call try again.
          Log.Error("Issue in LocationServiceLocationServicesFused.StartLocationListeningAsync()", ex);
          IsRunning = false;
          StartedTimeUtc = null;
        }
      }

      return IsRunning;
    }

    public async Task<bool> StopLocationListeningAsync()
    {
      // When not running, nothing is removed and the method still reports true.
      if (IsRunning)
      {
        try
        {
          await _fusedLocationProviderClient?.RemoveLocationUpdatesAsync(this);
          IsRunning = false;
          StartedTimeUtc = null;
        }
        catch (Exception ex)
        {
          Log.Error("Issue in LocationServiceLocationServicesFused.StopLocationListeningAsync()", ex);
          // Even when removal throws, the service is marked stopped, so this method reports true.
          IsRunning = false;
          StartedTimeUtc = null;
        }
      }

      // True means the service is stopped.
      return !IsRunning;
    }

    public override void OnLocationResult(global::Android.Gms.Location.LocationResult result)
    {
      // Only the first location in a batch is used, and the rest are ignored.
      if (result.Locations.Any())
      {
        var location = result.Locations.First();
        var loc = location.GetGarmeRiaLocation(StartedTimeUtc);
        Log.Info($"{nameof(LocationServiceLocationServicesFused)} Location Event: {loc}");

        if (_myLocationListener != null)
        {
          // Falls back to the current UTC time when the converted location carries none.
          var time = loc.Time.HasValue ? loc.Time.Value : DateTime.UtcNow;
          var message = new LocationMessage(time, loc, location.Provider);
          _myLocationListener.OnLocation(message);
        }
      }
      else
      {
        Log.Warning("No locations to work with.");
      }
    }

    public void ClearLocationListener() { _myLocationListener = null; }
    public void SetLocationListener(Device.Services.ILocationListener listener) { _myLocationListener = listener; }

    public void ClearLocationErrorListener() { _myLocationErrorListener = null; }
    public void SetLocationErrorListener(Device.Services.ILocationErrorListener listener) { _myLocationErrorListener = listener; }

  }

}
