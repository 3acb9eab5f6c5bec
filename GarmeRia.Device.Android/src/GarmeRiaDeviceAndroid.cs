/*
 * Sets up shared device services for an Android activity: it initializes the common device layer,
 * registers the activity with the current-activity plugin, and passes permission results to the
 * permissions plugin.
 */
using Android.App;
using Android.OS;
using Android.Content.PM;
using Android.Runtime;
using Xamarin.CommunityToolkit.Initializer;
using AndroidX.AppCompat.App;

namespace GarmeRia.Device.Android
{
    public static class GarmeRiaDeviceAndroid
    {
        public static void Init(AppCompatActivity activity, Bundle savedInstanceState)
        { 
            GarmeRiaDevice.Init();
            Plugin.CurrentActivity.CrossCurrentActivity.Current.Init(activity, savedInstanceState);
            Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity = activity;
        }


        /// <summary>
        /// Call this from the activity's own permission-result override; the arguments go to the
        /// permissions plugin unchanged.
        /// </summary>
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
            => Plugin.Permissions.PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);

    }
}
