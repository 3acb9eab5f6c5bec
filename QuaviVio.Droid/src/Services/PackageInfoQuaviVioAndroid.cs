/*
 * Supplies the store identifier and store page link that the shared package-info base class
 * exposes, for the Android build.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using GarmeRia.Device.Services;


namespace QuaviVio.Driod.Services
{
    public class PackageInfoQuaviVioAndroid : PackageInfoBase
    {
        public override string StoreId => "com.garmeria.quavivio";

        public override string StoreLink => @"https://play.google.com/store/apps/details?id=com.garmeria.quavivio";
    }
}
