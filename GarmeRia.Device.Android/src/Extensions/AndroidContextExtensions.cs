/*
 * Reports whether Google Play Services is available on this device. Only a success result returns
 * true. A user-resolvable error is logged as a warning, and every other outcome returns false
 * without logging.
 */
using Android.Content;
using Android.Gms.Common;
using GarmeRia.Core;

namespace GarmeRia.Device.Android.Extensions
{
    public static class AndroidContextExtensions
    {
        public static bool IsGooglePlayServicesInstalled(this Context context)
        {
            int queryResult = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(context);
            if (queryResult == ConnectionResult.Success)
            {
                return true;
            }

            if (GoogleApiAvailability.Instance.IsUserResolvableError(queryResult))
            {
                // Check if there is a way out of the error
                string errorString = GoogleApiAvailability.Instance.GetErrorString(queryResult);
                string msg = $"There is a problem with Google Play Services on this device: {queryResult} - {errorString}";
                Log.Warning(msg);
            }
            // Resolvable and unresolvable errors both return false; only the logging differs.
            return false;
        }
    }
}
