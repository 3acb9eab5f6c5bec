using Android.OS;

using Android.Content;

using Xamarin.Forms.Platform.Android;
using GarmeRia.Mobile.Web.Services;
using GarmeRia.Mobile.Web.Android.Services;


namespace GarmeRia.Mobile.Web.Android
{
	/// <summary>
	/// 
	/// The main class used to init garmeRia for android
	/// This one specifically handle the web (webview...) part
	/// 
	/// </summary>
	public static class GarmeRiaWebAndroid
	{

		public static void Init(FormsAppCompatActivity appCompatActivity)
		{

			// EnableSlowWholeDocumentDraw is API 21+ and must be called before any WebView is
			// created, so Init should run before the Forms app builds its pages.
			if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
			{
				//fix the fucking "half black white screen" display bug for web views :(
				global::Android.Webkit.WebView.EnableSlowWholeDocumentDraw();
			}

			// Application context, not the activity, so the helper won't hold the activity alive.
			Context context = appCompatActivity.ApplicationContext;
			//setup the webhelper

			IWebOsHelper osHelper = new OsHelperAndroid(context);

			GarmeRiaWeb.SetUp(osHelper);


		}
	}
}
