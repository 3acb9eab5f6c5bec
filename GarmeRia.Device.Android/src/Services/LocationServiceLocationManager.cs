/*
 * Delivers GPS fixes through the platform LocationManager. Start registers this object with
 * Android as the GPS listener, and each fix then arrives in OnLocationChanged. There it is
 * converted using the start time and handed to the app listener set through SetLocationListener.
 * Stop unregisters the object and clears the start time. The LocationManager is looked up once and
 * shared by every instance.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Locations;
using Android.Runtime;
using GarmeRia.Device.Android.Extensions;
using GarmeRia.Device.Models;
using Application = Android.App.Application;
using ILocationListener = Android.Locations.ILocationListener;
using Log = GarmeRia.Core.Log;
using Object = Java.Lang.Object;

namespace GarmeRia.Device.Android.Services
{
  /// <summary>
  /// Derives from Java.Lang.Object so it can be handed to Android as a Java location listener.
  /// </summary>
  public class LocationServiceLocationManager : Object, ILocationServiceLocation, ILocationListener
  {
    /// <summary>
    /// Guards the one-time lookup of the static manager when instances are constructed
    /// concurrently.
    /// </summary>
    private static readonly object _locationManagerLock = new object();
    private static LocationManager _locationManager;
    private Device.Services.ILocationListener _myLocationListener;
    private Device.Services.ILocationErrorListener _myLocationErrorListener;
    /// <summary>
    /// Set on start and cleared on stop, then passed with each fix to the conversion extension.
    /// </summary>
    private DateTime? StartedTimeUtc;

    public bool IsRunning { get; private set; }

    /// <summary>
    /// Reports false instead of throwing when the manager could not be obtained.
    /// </summary>
    public bool IsEnabled => _locationManager?.IsLocationEnabled ?? false;

    public LocationServiceLocationManager()
    {
      lock (_locationManagerLock)
      {
        if (_locationManager == null) _locationManager = Application.Context.GetSystemService(Context.LocationService) as LocationManager;
      }
    }

    public Task<bool> StartLocationListeningAsync()
    {
      Log.Info($"{nameof(LocationServiceLocationManager)}.{nameof(StartLocationListeningAsync)} - {"IsLocationEnabled"} {_locationManager.IsLocationEnabled}");
      IsRunning = true;
      StartedTimeUtc = DateTime.UtcNow;
      // Asks for GPS fixes at most every 15000 ms, with a minimum distance of 0, so fixes keep
      // coming while stationary; this object receives them.
      _locationManager.RequestLocationUpdates(LocationManager.GpsProvider, 15000, 0, this);

      // IsRunning was just set, so this reports true whenever the request did not throw.
      return Task.FromResult(IsRunning);
    }

    public Task<bool> StopLocationListeningAsync()
    {
      Log.Info($"{nameof(LocationServiceLocationManager)}.{nameof(StopLocationListeningAsync)}");
      StartedTimeUtc = null;
      // Unregistering this listener ends further OnLocationChanged calls.
      _locationManager.RemoveUpdates(this);
      IsRunning = false;
      return Task.FromResult(true);
    }

    public void OnLocationChanged(global::Android.Locations.Location location)
    {
      Log.Info($"{nameof(LocationServiceLocationManager)}.{nameof(OnLocationChanged)} - {location?.Provider}: {location?.Latitude}, {location?.Longitude} - {location?.Accuracy}");
      var loc = location.GetGarmeRiaLocation(StartedTimeUtc);
      Log.Info($"{nameof(LocationServiceLocationManager)} Location Event: {loc}");

      // Fixes are converted and logged even with no app listener; they are forwarded only when one
      // is set.
      if (_myLocationListener != null)
      {
        var message = new LocationMessage(loc.Time.Value, loc, location.Provider);
        _myLocationListener.OnLocation(message);
      }
    }

    /// <summary>
    /// The provider and status callbacks belong to the Android listener interface and only log.
    /// </summary>
    public void OnProviderDisabled(string provider)
    {
      Log.Info("Provider Disabled " + provider);
    }

    public void OnProviderEnabled(string provider)
    {
      Log.Info("Provider Enabled " + provider);
    }

    public void OnStatusChanged(string provider, [GeneratedEnum] Availability status, global::Android.OS.Bundle extras)
    {
      Log.Info($"Status Changed {provider} - {status}");
    }

    public void ClearLocationListener() { _myLocationListener = null; }
    public void SetLocationListener(Device.Services.ILocationListener listener) { _myLocationListener = listener; }

    public void ClearLocationErrorListener() { _myLocationErrorListener = null; }
    public void SetLocationErrorListener(Device.Services.ILocationErrorListener listener) { _myLocationErrorListener = listener; }
  }
}
