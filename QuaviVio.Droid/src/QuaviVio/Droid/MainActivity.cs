/*
 * Android launch activity that starts up the app. It installs a console logger and crash hooks,
 * configures the Kochava tracker, initialises the platform libraries and then loads the
 * Xamarin.Forms QuaviVioApp. It hands itself to the app as an ILoad, whose RegisterLibraries puts
 * Android implementations and loggers into the app's IoC container. Launch and relaunch intents
 * that carry a route, a poll id or this app's package become DeepLinkMessage objects, sent once
 * that container reports ready. While the activity is visible, foreground download and upload
 * services run; once it stops, they are stopped and a background job with the same id is
 * scheduled.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Common;
using Android.Gms.Tasks;
using Android.OS;
using Android.Runtime;
using AndroidX.AppCompat.App;
using QuaviVio.Core;
using QuaviVio.Core.Services;
using QuaviVio.Core.UI.Messages;
using QuaviVio.Driod;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using QuaviVio.Driod.Services;
using GarmeRia.Core;
using GarmeRia.Core.Services;
using GarmeRia.DataTransfer.Android.Services;
using GarmeRia.Device;
using GarmeRia.Device.Android;
using GarmeRia.Device.Android.Services;
using GarmeRia.Device.Extensions;
using GarmeRia.Device.Services;
using GarmeRia.FileSystem.Common;
using GarmeRia.FileSystem.NetStandardAndroid;
using GarmeRia.InversionOfControl.Common;
using GarmeRia.Messaging.Common.Model;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Mobile.Web.Android;
using GarmeRia.NLog;
using GarmeRia.UI.Android;
using Environment = System.Environment;
using Task = System.Threading.Tasks.Task;

namespace QuaviVio.Droid
{
	/// <summary>
	/// LaunchMode.SingleTop makes a relaunch of an activity already on top arrive through
	/// OnNewIntent instead of a new instance. The splashscreen theme declared here is replaced in
	/// OnCreate.
	/// </summary>
	[Activity(Name = "com.garmeria.quavivio.MainActivity", MainLauncher = true, Label = "QuaviVio", Icon = "@mipmap/launcher", RoundIcon = "@mipmap/launcher_round", Theme = "@style/splashscreen", ScreenOrientation = ScreenOrientation.UserPortrait, ConfigurationChanges = ConfigChanges.ScreenSize, LaunchMode = LaunchMode.SingleTop)]
	public class MainActivity : FormsAppCompatActivity, ILoad
	{
		// Google Play Services
		internal static readonly string CHANNEL_ID = "quavivio_notification_channel";
		internal static readonly int NOTIFICATION_ID = 52901;

		//Kochava
		public const string KOCHAVA_APP_GUID = "KOCHAVA_APP_GUID_PLACEHOLDER";

		private const int FOREGROUND_SERVICE_DELAY_MS = 15000;
		/// <summary>
		/// Passed to both foreground services in OnStart, together with a second per-service value
		/// of 5000 for download and 15000 for upload.
		/// </summary>
		private const long FOREGROUND_SERVICE_REQUEUE_MS = 60000;

		/// <summary>
		/// Holds the most recently created activity. It is null until the first OnCreate runs.
		/// </summary>
		internal static MainActivity Instance { get; private set; }

		public MainActivity()
		{
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			// Set first so that code run during the rest of startup can already reach this
			// activity.
			Instance = this;

			//Required for dayNight support.  We don't support darkmode so explicity set the splush screen to the default theme
			SetTheme(Resource.Style.MainTheme);

			// SetTheme is called before base.OnCreate so the main theme, not the splash theme, is
			// in effect when views are created.
			base.OnCreate(savedInstanceState);
			Xamarin.Essentials.Platform.Init(this, savedInstanceState);

			// These layout resources are set before Forms.Init and LoadApplication, which build
			// the tab bar and toolbar.
			FormsAppCompatActivity.TabLayoutResource = Resource.Layout.Tabbar;
			FormsAppCompatActivity.ToolbarResource = Resource.Layout.Toolbar;

			//setup logging AND subscribe to exceptions so we can log them
			var logger = new LoggerConsoleAndroid();
			logger.SetLogKey("QuaviVio");
			logger.Write(LogSeverity.INFO, "MainActivityPageController OnCreate()", null, null);

			// The logger becomes the global log target before the exception hooks below are
			// attached, so the handlers have somewhere to write.
			GarmeRia.Core.Log.SetLogger(logger);
			AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;
			TaskScheduler.UnobservedTaskException += TaskSchedulerOnUnobservedTaskException;
			AndroidEnvironment.UnhandledExceptionRaiser += AndroidEnvironmentUnhandledException;
			
			// For Kochava to use up to date inital invokeed values
			var garmeRiaTracker = new AndroidKochavaTracker();
			// The tracker is configured with its key before it is registered globally through
			// Tracker.SetTracker.
			garmeRiaTracker.Configure(new Dictionary<string, string>() {
				{ "key", KOCHAVA_APP_GUID },
			});
			Tracker.SetTracker(garmeRiaTracker);

			//init all the android/java libraries
			InitAndroidLibraris(this, savedInstanceState);

			//init all the quavivio libraries
			QuaviVioApp.InitQuaviVioLibraries();

			//required for Xamarin.Forms
			Xamarin.Forms.Forms.Init(this, savedInstanceState);

			//init the app
			LoadApplication(new QuaviVioApp(new ILoad[] { this }));

			// The notification channel is created only when Play Services report success.
			if (IsPlayServicesAvailable()) {
				CreateNotificationChannel();
			}

			// Handles the cold-start intent. If the IoC container is not ready yet,
			// SendDeepLinkMessage keeps retrying on its own.
			if (IntentHasDeepLink(Intent)) {
				SendDeepLinkMessage(Intent);
			}
		}
		
		private void AndroidEnvironmentUnhandledException(object sender, RaiseThrowableEventArgs e)
		{
			// Any exception thrown while logging is swallowed, so a failing logger cannot raise a
			// new error from inside the crash handler.
			try
			{
				GarmeRia.Core.Log.Critical("AndroidEnvironmentUnhandledException", e.Exception);
			}
			catch (Exception ee) { }
		}


		private void TaskSchedulerOnUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
		{
			try
			{
				GarmeRia.Core.Log.Critical("UnobservedTaskException", e.Exception);
			}
			catch (Exception ee) { }
		}

		private void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			try
			{
				// ExceptionObject is not guaranteed to be an Exception; in that case the `as` cast
				// passes null to the logger.
				GarmeRia.Core.Log.Critical("DomainOnUnhandledException", e.ExceptionObject as Exception);
			}
			catch (Exception ee) { }
		}

		protected override void OnNewIntent(Intent nextIntent)
		{
			GarmeRia.Core.Log.Info("MainActivityPageController OnNewIntent");
			base.OnNewIntent(nextIntent);

			// Only nextIntent is inspected here. The Intent property still refers to the intent
			// that first created the activity.
			if (IntentHasDeepLink(nextIntent)) {
				SendDeepLinkMessage(nextIntent);
			}
		}

		protected override void OnStart()
		{
			base.OnStart();

			// stop background sync while in the foreground
			if (Build.VERSION.SdkInt >= BuildVersionCodes.L) {
				var bJobService = new BackgroundServiceJobServiceImpl();
				// Job id 4235 matches the job that OnStop schedules, so the background sync is
				// cancelled while the app is visible.
				bJobService.Stop(this, 4235);
			}


			// enable foreground sync
			if (AppConfig.SyncForeground) {
				// Both services are stopped again in OnStop, whatever the AppConfig.SyncForeground
				// setting.
				new DownloadServiceForeground().Start(this, FOREGROUND_SERVICE_REQUEUE_MS, 5000);
				new UploadServiceForeground().Start(this, FOREGROUND_SERVICE_REQUEUE_MS, 15000);
			}

			if (Build.VERSION.SdkInt >= BuildVersionCodes.Tiramisu) {
				// From API 33 (Tiramisu), posting notifications needs a runtime grant. The result
				// comes back through OnRequestPermissionsResult with request code 0.
				if (this.CheckSelfPermission("android.permission.POST_NOTIFICATIONS") != Permission.Granted) {
					var permissions = new string[] { "android.permission.POST_NOTIFICATIONS" };
					RequestPermissions(permissions, 0);
				}
			}
		}

		protected override void OnStop()
		{
			base.OnStop();

			new DownloadServiceForeground().Stop(this);
			new UploadServiceForeground().Stop(this);

			if (AppConfig.SyncBackground && Build.VERSION.SdkInt >= BuildVersionCodes.L) {
				var bJobService = new BackgroundServiceJobServiceImpl();
				// Reuses job id 4235 so that the Stop call in OnStart can cancel this job. 900000
				// ms is 15 minutes.
				bJobService.Start(this, typeof(UploadServiceBackground), 4235, 900000);
			}
		}



		public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
		{
			// The result is forwarded to both Xamarin.Essentials and the device library, so a
			// permission request made by either one gets its answer.
			Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
			GarmeRiaDeviceAndroid.OnRequestPermissionsResult(requestCode, permissions, grantResults);
		}


		/// <summary>
		/// Returns true when the intent has a navroute extra, a pollId or userPollStateId extra, or
		/// this app's package. For example, a plain launcher intent with no extras and no package
		/// returns false. Every non-null intent is logged first.
		/// </summary>
		private bool IntentHasDeepLink(Intent intent)
		{
			if (intent != null) {
				LogIntent(intent);

				var navRoute = intent.GetStringExtra("navroute");
				if (navRoute != null)
					return true;

				var pollId = intent.GetStringExtra("pollId");
				var userPollStateId = intent.GetStringExtra("userPollStateId");
				if (pollId != null || userPollStateId != null)
					return true;

				if ("com.garmeria.quavivio".Equals(intent.Package))
					return true;
			}
			return false;
		}

		private void LogIntent(Intent intent)
		{
			GarmeRia.Core.Log.Info(string.Format("GeoIntent: {0}", intent));
			GarmeRia.Core.Log.Info("GeoIntent: Package " + (intent.Package == null ? "empty" : intent.Package));
			GarmeRia.Core.Log.Info(string.Format("GeoIntent: Flags: {0}", intent.Flags));

			if (intent.Extras == null) {
				GarmeRia.Core.Log.Info("GeoIntent: Extras is NULL");
				return;
			}

			GarmeRia.Core.Log.Info("GeoIntent: Extras");
			// Every extra is read with GetString, so only the string form of each value is logged.
			foreach (var key in intent.Extras.KeySet()) {
				var value = intent.Extras.GetString(key);
				GarmeRia.Core.Log.Info("\tGeoIntent: " + key + " : " + value);
			}
		}

		/// <summary>
		/// Returns true only when a DeepLinkMessage was actually sent. It returns false when the
		/// IoC container is missing, when an update of level LOGIN or higher is in progress (the
		/// message is dropped), or when the app is not a QuaviVioApp.
		/// </summary>
		private bool SendDeepLinkMessage(Intent intent)
		{
			try {
				if (Xamarin.Forms.Application.Current != null) {
					var quaviVioApp = Xamarin.Forms.Application.Current as QuaviVioApp;
					if (quaviVioApp != null) {
						if (quaviVioApp.Ioc == null) {
							GarmeRia.Core.Log.Error("quaviVioApp.Ioc is not existing at this point, can't send messaging service");
							return false;
						}

						if (!quaviVioApp.Ioc.IsReady) {
							// Retries the whole send after one second, off the UI thread. The
							// retries repeat with no limit until the container reports ready.
							ThreadHelper.RunOffUiThread(async () => {
								await Task.Delay(1000);
								SendDeepLinkMessage(intent);
							});
							return false;
						}

						var quaviVioService = quaviVioApp.Ioc.Get<QuaviVioService>();
						if (quaviVioService.UpdateType >= QuaviVioService.UpdateTypeEnum.LOGIN) {
							GarmeRia.Core.Log.Info(string.Format("Eatting message because updagte tye is {0}", quaviVioService.UpdateType));
							return false;
						}

						var messagingService = quaviVioApp.Ioc.Get<IMessagingService>();

						// For example, extras {pollId:"7"} give route "load_survey", while extras
						// {navroute:""} fall through to "survey".
						var navRoute = intent.GetStringExtra("navroute");
						// A pollId or userPollStateId extra yields "load_survey" only when no
						// navroute is set.
						if (navRoute == null && (intent.GetStringExtra("pollId") != null
							 || intent.GetStringExtra("userPollStateId") != null)) {
							navRoute = "load_survey";
						}
						if (string.IsNullOrEmpty(navRoute)) {
							GarmeRia.Core.Log.Info("Unsure how this start-up intent wants us to process it because it doesn't have pollId nor navRoute, assuming going to the Tasks page");
							navRoute = "survey";
						}

						GarmeRia.Core.Log.Info("navRoute: " + navRoute);
						var intentParams = new Dictionary<string, string>();
						if (intent.Extras != null) {
							foreach (var key in intent.Extras.KeySet()) {
								var value = intent.Extras.GetString(key);
								GarmeRia.Core.Log.Info("\t" + key + " : " + value);
								// KeySet holds each key once, so Add cannot meet a duplicate key
								// here.
								intentParams.Add(key, value);
							}
						}

						messagingService.Send(new DeepLinkMessage(navRoute, intentParams));
						return true;
					}
				}

				// Reached when Application.Current is null or is not a QuaviVioApp.
				GarmeRia.Core.Log.Error("XamApp.Current is either null or NOT a QuaviVioApp");
			} catch (Exception ee) {
				// Any failure, including one thrown by the messaging service, is logged and
				// reported as false.
				GarmeRia.Core.Log.Critical("Unable to send message DeepLinkMessage.", ee);
			}
			return false;

		}

		public bool IsPlayServicesAvailable()
		{
			int resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
			// Any result other than Success returns false. The error is only logged; no resolution
			// dialog is shown to the user.
			if (resultCode != ConnectionResult.Success) {
				if (GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
					GarmeRia.Core.Log.Error(GoogleApiAvailability.Instance.GetErrorString(resultCode));
				else {
					GarmeRia.Core.Log.Error("PlayServices are not available for this device. This device is not supported");
				}
				return false;
			} else {
				GarmeRia.Core.Log.Info("Google Play Services is available.");
				return true;
			}
		}

		void CreateNotificationChannel()
		{
			if (Build.VERSION.SdkInt < BuildVersionCodes.O) {
				// Notification channels are new in API 26 (and not a part of the
				// support library). There is no need to create a notification
				// channel on older versions of Android.
				return;
			}

			// OnCreate calls this on every launch. Creating a channel with an existing CHANNEL_ID
			// is allowed by Android and does not add a second channel.
			var channel = new NotificationChannel(CHANNEL_ID, "QuaviVio Notifications", NotificationImportance.Default) {
				Description = "Messages for QuaviVio appear in this channel",
			};

			NotificationManager notificationManager = (NotificationManager)GetSystemService(Context.NotificationService);
			notificationManager.CreateNotificationChannel(channel);
		}



		/// <summary>
		/// Called from OnCreate before the QuaviVio libraries, Forms.Init and LoadApplication, in
		/// that order.
		/// </summary>
		public void InitAndroidLibraris(FormsAppCompatActivity activity, Bundle savedInstaceState)
		{
			GarmeRiaUiAndroid.Init();
			GarmeRiaDeviceAndroid.Init(activity, savedInstaceState);
			GarmeRiaWebAndroid.Init(activity);

		}


		public void RegisterLibraries(IInversionOfControl ioc)
		{
			// Each Android implementation is registered against the interface the shared code
			// resolves.
			ioc.RegisterInterface<IPackageInfo, PackageInfoQuaviVioAndroid>(false);
			ioc.RegisterInterface<IDeviceInfo, DeviceInfoAndroid>(false);
			ioc.RegisterInterface<IDeviceService, DeviceServiceAndroid>(true);
			ioc.RegisterInterface<IFileSystemMobile, FileSystemMobileAndroid>(true);
			ioc.RegisterInterface<IImageManipulator, ImageManipulatorAndroid>(true);
			ioc.RegisterInterface<ILocationRetriever, LocationServiceAndroid>(true);
			ioc.RegisterInterface<GarmeRia.DataTransfer.Services.IDataTransferDalBuilder, GarmeRia.DataTransfer.Android.Services.DataTransferDalBuilderAndroid>(true);
			ioc.RegisterInterface<GarmeRia.Device.Services.IMediaService, GarmeRia.Device.Android.Services.MediaServiceAndroid>(true);

			var logger = new LoggerNLog();
			// The NLog configuration is loaded from the embedded resource with this name.
			logger.Initialize("QuaviVio.Driod.Resources.nlog.config");
			ioc.RegisterObject<GarmeRia.NLog.LoggerNLog>(logger, true);

			// Reuses the console logger installed in OnCreate if it is still the global log
			// object; otherwise a new one is created with the same log key.
			var logger2 = GarmeRia.Core.Log.LogObject as LoggerConsoleAndroid;
			if (logger2 == null)
				logger2 = new LoggerConsoleAndroid();
			logger2.SetLogKey("QuaviVio");
			ioc.RegisterObject<GarmeRia.Core.Services.LoggerConsole>(logger2, true);

		}


		/// <summary>
		/// Only logs. No further Android setup follows registration.
		/// </summary>
		public void LoadComplete(IInversionOfControl ioc)
		{
			GarmeRia.Core.Log.Info("Android LoadComplete called.");
		}
	}
}
