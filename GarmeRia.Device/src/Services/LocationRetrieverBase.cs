/*
 * Fetches a single location through Xamarin.Essentials Geolocation and wraps it in this library's
 * LocationResponse. The fetch is raced against a delay so the caller gets an answer within the
 * allowed time. Subclasses supply only whether location is enabled and how to open the settings.
 * Known Essentials exceptions become LocationError codes instead of propagating, and any other
 * exception is logged and rethrown.
 */
using GarmeRia.Device.Extensions;
using GarmeRia.Device.Models;
using GarmeRia.Core;
using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace GarmeRia.Device.Services
{
    /// <summary>
    ///  The Base calls that are established to retrieve the location
    ///  This uses the Xam.Essentials Geolocation and poops out its own Models.Location and
    ///     Models.LocationResponse   The Models.LocationResponse holds the Model.Location it is not
    ///     an interchangeable object with the Xam.Essentials.Location
    /// </summary>
    public abstract class LocationRetrieverBase: ILocationRetriever
    {
        public abstract bool IsLocationEnabled { get; }
       
        public abstract bool OpenLocationSettings();

        public async Task<LocationResponse> GetLocationAsync(LocationAccuracy accuracy = LocationAccuracy.Default, TimeSpan? timeout = null, CancellationToken? token = null)
        {

            Log.Info("LocationRetrieverBase.GetLocationAsync");

            // This is checked before anything starts, so a disabled service returns
            // AppServiceNotEnabled without touching Geolocation.
            if (IsLocationEnabled == false)
            {
                return new LocationResponse { Error = LocationError.AppServiceNotEnabled };
            }

            // Owns the timeout. Cancelling it after the race ends the delay and cancels the token
            // given to Task.Run; it is disposed in finally.
            var timeoutTokenSource = new CancellationTokenSource();

            try
            {
                Log.Info("LocationRetrieverBase.GetLocationAsync Starting to get location");

                CancellationTokenSource localToken = null;

                
                // With a caller token, the two sources are linked so that either one cancels the
                // delay and the queued retrieve. Without a caller token, the timeout source is
                // used directly.
                if (token != null)
                {
                    localToken = CancellationTokenSource.CreateLinkedTokenSource(timeoutTokenSource.Token, token.Value);
                }
                else
                {
                    localToken = timeoutTokenSource;
                }

               Xamarin.Essentials.Location xamLoc = null;

                var geoAccuracy = GetGeolocationAccuracy(accuracy);
                // The default allowed time is four minutes, and the same span is also passed to
                // GeolocationRequest as its own timeout.
                var allowedTime = timeout.HasValue ? timeout.Value : new TimeSpan(0, 4, 0);
                
                var delayTask = Task.Delay(allowedTime, localToken.Token);

                // Exceptions from Geolocation are caught inside the task and leave xamLoc null, so
                // they surface as RetrievingException rather than through the handlers below.
                var retrieve = Task.Run(async () =>
                {
                    try
                    {
                        Log.Info("LocationRetrieverBase.GetLocationAsync Using GeolocationRequest");
                        xamLoc = await Geolocation.GetLocationAsync(new GeolocationRequest(geoAccuracy, allowedTime));
                    }
                    catch (Exception e)
                    {
                        Log.Info("Exception while trying to use the GeoLocationRequest in XamarinEssentials", e);
                        xamLoc = null;
                    }
                    return;
                }, localToken.Token);

                var start = DateTime.UtcNow;

                Log.Info($"LocationRetrieverBase.GetLocationAsync, start location retrieve at {start.ToLongTimeString()}");

                // Whichever task finishes first decides the result. If the caller cancels first,
                // the delay ends cancelled and wins the race, so that case returns TimeOut.
                var response = await Task.WhenAny(delayTask, retrieve);

                // Stops the delay if retrieve won. The Geolocation call is given no token, so it
                // may keep running after a timeout.
                timeoutTokenSource.Cancel();

                var when = DateTime.UtcNow;

                Log.Info($"LocationRetrieverBase.GetLocationAsync Using GeolocationRequest");

                if (response == retrieve)
                {
                    Log.Info($"Location Response Recieved in {(when - start).TotalSeconds} sec.");
                    // A retrieve that finished after the caller cancelled reports Cancelled, even
                    // if a location arrived.
                    if (token?.IsCancellationRequested == true)
                    {
                        return new LocationResponse { Error = LocationError.Cancelled };
                    }
                   
                    // A null location, including one left by a caught Geolocation exception,
                    // becomes RetrievingException; otherwise it is converted with
                    // GetGarmeRiaLocation.
                    return new LocationResponse
                    {
                        Location = xamLoc?.GetGarmeRiaLocation(),
                        Error = xamLoc != null ? LocationError.Success : LocationError.RetrievingException
                    };
                }
                else
                {
                    Log.Info($"{nameof(LocationRetrieverBase)}.{nameof(GetLocationAsync)} Timeout Task Did not get response, "+
                        $"no Location Response in {(when - start).TotalSeconds} sec. Allowed time was {allowedTime.TotalSeconds} sec.");

                    return new LocationResponse { Error = LocationError.TimeOut };
                }
            }
            catch (FeatureNotSupportedException) // Location not supported on device
            {
                Log.Info("Expected FeatureNotSupportedException Exception from LocationRetrieverBase.GetLocationAsync");
                return new LocationResponse { Error = LocationError.NotSupported };
            }
            catch (FeatureNotEnabledException) // Location not enabled on device
            {
                Log.Info("Expected FeatureNotEnabledException Exception from LocationRetrieverBase.GetLocationAsync");
                return new LocationResponse { Error = LocationError.AppServiceNotEnabled };
            }
            catch (PermissionException)
            {
                Log.Info("Expected PermissionException Exception from LocationRetrieverBase.GetLocationAsync");
                return new LocationResponse { Error = LocationError.PermissionNotSet };
            }
            catch (OperationCanceledException)
            {
                Log.Info("Expected OperationCanceledException Exception from LocationRetrieverBase.GetLocationAsync");
                // Mapped to TimeOut, the same code used when the delay wins the race.
                return new LocationResponse { Error = LocationError.TimeOut };
            }
            catch (Exception ex)
            {
                Log.Error("Unexpected Location Exception from LocationRetrieverBase.GetLocationAsync", ex);
                throw ex;
            }
            finally
            {
                timeoutTokenSource?.Dispose();
            }
        }

        /// <summary>
        /// Maps each library accuracy level onto its Essentials counterpart, with Worst going to
        /// Lowest and Default or any unlisted value going to Default.
        /// </summary>
        private GeolocationAccuracy GetGeolocationAccuracy(Models.LocationAccuracy accuracy)
        {
            switch (accuracy)
            {
                case LocationAccuracy.Best:
                    return GeolocationAccuracy.Best;
                case LocationAccuracy.High:
                    return GeolocationAccuracy.High;
                case LocationAccuracy.Medium:
                    return GeolocationAccuracy.Medium;
                case LocationAccuracy.Low:
                    return GeolocationAccuracy.Low;
                case LocationAccuracy.Worst:
                    return GeolocationAccuracy.Lowest;
                case LocationAccuracy.Default:
                default:
                    return GeolocationAccuracy.Default;
            }
        }
    }
}
