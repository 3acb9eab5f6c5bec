// Stands in for QuaviVio.Droid's MainActivity (OnCreate, OnStart/OnStop, RegisterLibraries, the deep link of
// an intent), its Download/UploadServiceForeground timers and QuaviVioMessagingService's message.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using GarmeRia.Core;
using GarmeRia.Core.Services;
using GarmeRia.DataTransfer.Android.Services;
using GarmeRia.Device;
using GarmeRia.Device.Extensions;
using GarmeRia.Device.Services;
using GarmeRia.FileSystem.Common;
using GarmeRia.InversionOfControl.Common;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Mobile.Web;
using GarmeRia.Network.Common.Network;
using GarmeRia.NLog;
using QuaviVio.Core;
using QuaviVio.Core.Services;
using QuaviVio.Core.UI.Messages;
using Xamarin.Forms;

namespace Host.App
{
	public class HostActivity : ILoad
	{
		public const string KOCHAVA_APP_GUID = "KOCHAVA_APP_GUID_PLACEHOLDER";
		const int FOREGROUND_SERVICE_REQUEUE_MS = 60000;

		public static string DataDirectory { get; private set; }
		static TextWriter _output;
		static ConsoleLoop _loop;

		readonly string _api, _grpc;
		Settings _configured;
		Timer _download, _upload;
		Task _downloadTask, _uploadTask;

		/// <summary>What the console shows besides the screen (toasts, notifications, the web view).</summary>
		public static void Print(string text)
		{
			ThreadHelper.RunOnUiThread(() => _output.WriteLine(text));
		}

		public static void Quit() => Device.BeginInvokeOnMainThread(() => _loop.Quit());

		HostActivity(string[] args, ConsoleLoop loop, TextWriter output)
		{
			_loop = loop;
			_output = output;
			string Arg(string name) => args.SkipWhile(a => a != name).Skip(1).FirstOrDefault();
			// Android gives each app its own private folder. Here the folder is --data DIR, or
			// else one fixed folder under the temp path that every run without --data shares, so
			// the device id and stored data carry over between those runs.
			DataDirectory = Directory.CreateDirectory(Arg("--data") ?? Path.Combine(Path.GetTempPath(), "quavivio-data")).FullName;
			_api = Arg("--api");
			_grpc = Arg("--grpc");
			// The IP lookup's service is answered by the backend stand-in too, at /ip.
			if (_api != null)
				RequestIpData.Endpoint = _api.TrimEnd('/') + "/ip";
		}

		/// <summary>Android starting the activity: OnCreate, then OnStart.</summary>
		public static void Start(string[] args, ConsoleLoop loop, TextWriter output)
		{
			var activity = new HostActivity(args, loop, output);
			loop.Screen.Special = NativeWebViewHost.Show;
			loop.Commands["js"] = NativeWebViewHost.CallBridge;
			loop.Commands["link"] = rest => activity.SendDeepLinkMessage(Extras(Words(rest))) ? null : "deep link not sent now (see the log)";
			loop.Commands["push"] = activity.OnMessageReceived;
			loop.Commands["sleep"] = _ => { Application.Current.SendSleep(); activity.OnStop(); return null; };
			loop.Commands["resume"] = _ => { activity.OnStart(); Application.Current.SendResume(); return null; };
			activity.OnCreate();
			activity.OnStart();
		}

		void OnCreate()
		{
			//setup logging AND subscribe to exceptions so we can log them
			var logger = new LoggerConsoleHost();
			logger.SetLogKey("QuaviVio");
			logger.Write(LogSeverity.Info, "MainActivityPageController OnCreate()", null, null);
			GarmeRia.Core.Log.SetLogger(logger);
			// These handlers only log; they do not stop the process from ending.
			AppDomain.CurrentDomain.UnhandledException += (s, e) => GarmeRia.Core.Log.Critical("DomainOnUnhandledException", e.ExceptionObject as Exception);
			TaskScheduler.UnobservedTaskException += (s, e) => GarmeRia.Core.Log.Critical("UnobservedTaskException", e.Exception);

			var tracker = new LogTracker();
			tracker.Configure(new Dictionary<string, string>() { { "key", KOCHAVA_APP_GUID } });
			Tracker.SetTracker(tracker);

			// InitAndroidLibraris
			GarmeRiaDevice.Init();
			GarmeRiaWeb.SetUp(new WebOsHelperHost());

			QuaviVioApp.InitQuaviVioLibraries();

			// The endpoints from the command line are set on the app's Settings once its container
			// is built: step 2 of the loading announces itself before any call is made.
			var messaging = QuaviVioLoadApp.GetMessagingService();
			messaging.Unsubscribe<AppLoadStateMessage>(typeof(HostActivity));
			messaging.Subscribe<AppLoadStateMessage>(typeof(HostActivity), (ms, msg) => SetEndpoints());

			var app = new QuaviVioApp(new ILoad[] { this });
			FormsPlatform.LoadApplication(app);
		}

		void SetEndpoints()
		{
			var app = Application.Current as QuaviVioApp;
			if (app?.Ioc == null || !app.Ioc.IsReady)
				return;
			var settings = app.Ioc.Get<Settings>();
			if (settings == _configured)
				return;
			if (_api != null)
				settings.ApiEndpoint = _api;
			if (_grpc != null)
				settings.gRPCEndpoint = _grpc;
			_configured = settings;
		}

		void OnStart()
		{
			// enable foreground sync: download after 5 s, upload after 15 s, both every 60 s
			if (AppConfig.SyncForeground) {
				_download = new Timer(_ => Run(ref _downloadTask, app => app.DownloadForeground()), null, 5000, FOREGROUND_SERVICE_REQUEUE_MS);
				// UploadServiceQuaviVio: the base UploadService's upload (the app's queue sends the queued work items), then PostUpload.
				_upload = new Timer(_ => Run(ref _uploadTask, app => {
					if (app.Ioc.IsReady)
						app.Ioc.Get<DataQueue>().StartQueueWorker();
					return app.UploadForeground();
				}), null, 15000, FOREGROUND_SERVICE_REQUEUE_MS);
			}
		}

		void OnStop()
		{
			_download?.Dispose();
			_upload?.Dispose();
		}

		/// <summary>As the Android services: a start while the last run is going is ignored.</summary>
		static void Run(ref Task task, Func<QuaviVioApp, Task> work)
		{
			if (task != null && !task.IsCompleted)
				return;
			if (!(Application.Current is QuaviVioApp app)) {
				GarmeRia.Core.Log.Error("Current App is not live, cannot update");
				return;
			}
			task = Task.Run(async () => {
				try {
					await work(app);
				} catch (Exception e) {
					GarmeRia.Core.Log.Error("Error while processing the foreground service", e);
				}
			});
		}

		/// <summary>Words of a command line; "double quotes" keep spaces.</summary>
		static List<string> Words(string line) => Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToList();

		static Dictionary<string, string> Extras(IEnumerable<string> words) => words.Where(w => w.Contains('=')).ToDictionary(w => w.Substring(0, w.IndexOf('=')), w => w.Substring(w.IndexOf('=') + 1));

		/// <summary>`link KEY=VALUE...`: an intent for this package with these extras, as MainActivity.SendDeepLinkMessage sends it.</summary>
		bool SendDeepLinkMessage(Dictionary<string, string> extras)
		{
			try {
				if (Application.Current is QuaviVioApp quaviVioApp) {
					if (quaviVioApp.Ioc == null) {
						GarmeRia.Core.Log.Error("quaviVioApp.Ioc is not existing at this point, can't send messaging service");
						return false;
					}
					if (!quaviVioApp.Ioc.IsReady) {
						ThreadHelper.RunOffUiThread(async () => {
							await Task.Delay(1000);
							SendDeepLinkMessage(extras);
						});
						return false;
					}
					var quaviVioService = quaviVioApp.Ioc.Get<QuaviVioService>();
					if (quaviVioService.UpdateType >= QuaviVioService.UpdateTypeEnum.LOGIN) {
						GarmeRia.Core.Log.Info(string.Format("Eatting message because updagte tye is {0}", quaviVioService.UpdateType));
						return false;
					}
					var messagingService = quaviVioApp.Ioc.Get<IMessagingService>();
					extras.TryGetValue("navroute", out var navRoute);
					if (navRoute == null && (extras.ContainsKey("pollId") || extras.ContainsKey("userPollStateId")))
						navRoute = "load_survey";
					if (string.IsNullOrEmpty(navRoute))
						navRoute = "survey";
					GarmeRia.Core.Log.Info("navRoute: " + navRoute);
					messagingService.Send(new DeepLinkMessage(navRoute, new Dictionary<string, string>(extras)));
					return true;
				}
				GarmeRia.Core.Log.Error("XamApp.Current is either null or NOT a QuaviVioApp");
			} catch (Exception ee) {
				GarmeRia.Core.Log.Critical("Unable to send message DeepLinkMessage.", ee);
			}
			return false;
		}

		/// <summary>`push TITLE BODY [KEY=VALUE...]`: QuaviVioMessagingService.OnMessageReceived with a notification title and body and these data.</summary>
		string OnMessageReceived(string rest)
		{
			var words = Words(rest);
			var data = Extras(words.Skip(2));
			string title = words.ElementAtOrDefault(0);
			if (string.IsNullOrWhiteSpace(title) && data.ContainsKey("title"))
				title = data["title"];
			if (string.IsNullOrWhiteSpace(title))
				title = "QuaviVio";
			string body = words.ElementAtOrDefault(1);
			if (string.IsNullOrWhiteSpace(body) && data.ContainsKey("message"))
				body = data["message"];
			if (string.IsNullOrWhiteSpace(body))
				body = "There is a new task/survey available for you in QuaviVio. Hurry and go to My Tasks before it expires!";

			if (QuaviVioApp.InForeground)
				QuaviVioApp.SendInAppNotification(title, body, data);
			else
				Print("(notification in the system tray) " + title + ": " + body);
			return null;
		}

		public void RegisterLibraries(IInversionOfControl ioc)
		{
			ioc.RegisterInterface<IPackageInfo, PackageInfoHost>(false);
			ioc.RegisterInterface<IDeviceInfo, DeviceInfoHost>(false);
			ioc.RegisterInterface<IDeviceService, DeviceServiceHost>(true);
			ioc.RegisterInterface<IFileSystemMobile, FileSystemMobileHost>(true);
			ioc.RegisterInterface<IImageManipulator, ImageManipulatorHost>(true);
			ioc.RegisterInterface<ILocationRetriever, LocationRetrieverHost>(true);
			ioc.RegisterInterface<GarmeRia.DataTransfer.Services.IDataTransferDalBuilder, DataTransferDalBuilderAndroid>(true);
			ioc.RegisterInterface<IMediaService, MediaServiceHost>(true);

			NLog.GlobalDiagnosticsContext.Set("AppDirectory", DataDirectory);
			var logger = new LoggerNLog();
			logger.Initialize("Host.Resources.nlog.config");
			ioc.RegisterObject<LoggerNLog>(logger, true);

			var logger2 = GarmeRia.Core.Log.LogObject as LoggerConsoleHost;
			if (logger2 == null)
				logger2 = new LoggerConsoleHost();
			logger2.SetLogKey("QuaviVio");
			ioc.RegisterObject<LoggerConsole>(logger2, true);
		}

		public void LoadComplete(IInversionOfControl ioc)
		{
			GarmeRia.Core.Log.Info("Host LoadComplete called.");
		}
	}
}
