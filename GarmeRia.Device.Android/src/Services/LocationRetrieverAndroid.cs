/*
 * Android side of the location retriever: reads whether the system location switch is on and opens
 * the system location settings screen.
 */
using Android.App;
using Android.Content;
using Android.Locations;
using GarmeRia.Device.Services;

namespace GarmeRia.Device.Android.Services
{
  public class LocationRetrieverAndroid : LocationRetrieverBase
  {
    public override bool IsLocationEnabled
    {
      get
      {
        var lm = Application.Context.GetSystemService(Context.LocationService) as LocationManager;
        if (lm == null) return false;

        return lm.IsLocationEnabled;
      }
    }

    public override bool OpenLocationSettings()
    {
      var context = global::Android.App.Application.Context;
      var intent = new Intent(global::Android.Provider.Settings.ActionLocationSourceSettings);
      // NewTask is needed because the activity is started from the application context rather than
      // from an Activity.
      intent.AddFlags(ActivityFlags.NewTask);
      context.StartActivity(intent);

      return true;
    }
  }
}
