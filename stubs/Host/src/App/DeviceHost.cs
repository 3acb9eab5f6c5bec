// Stands in for the Android device classes MainActivity.RegisterLibraries registers: QuaviVio.Droid's
// PackageInfoQuaviVioAndroid and GarmeRia.Device.Android's DeviceInfoAndroid, DeviceServiceAndroid and
// LocationServiceAndroid, built on GarmeRia.Device's bases with what this machine has.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using GarmeRia.Core.Services;
using GarmeRia.Device.Services;
using GarmeRia.Device.Services.DeviceEvents;
using GarmeRia.Messaging.Common.Services;

namespace Host.App
{
	public class PackageInfoHost : PackageInfoBase
	{
		public override string StoreId => "com.garmeria.quavivio";

		public override string StoreLink => @"https://play.google.com/store/apps/details?id=com.garmeria.quavivio";
	}

	public class DeviceInfoHost : DeviceInfoBase
	{
		public override string Fingerprint => RuntimeInformation.OSDescription;
		// Not installed from a store.
		public override string InstallSource => IDeviceInfo.LOADED_SIDELOADED;
		public override string Product => Environment.MachineName;
		public override string Serial => Uuid;
		public override string Sdk => Environment.Version.ToString();
		public override string SdkId => Environment.Version.Major.ToString();

		/// <summary>Like Android's ANDROID_ID: made once for this app folder and kept there.</summary>
		public override string Uuid
		{
			get {
				var file = Path.Combine(HostActivity.DataDirectory, "device-id");
				// Android's ANDROID_ID is a 64-bit number given as a hex string and kept by the
				// system. This stub makes 16 hex characters from a new GUID and stores them in the
				// data folder's device-id file, so another --data folder or a deleted file gives a
				// new id.
				if (!File.Exists(file))
					File.WriteAllText(file, Guid.NewGuid().ToString("N").Substring(0, 16));
				return File.ReadAllText(file);
			}
		}
	}

	/// <summary>Console logger that also keeps the recent lines, as logcat does for GetLogsAsync.</summary>
	public class LoggerConsoleHost : LoggerConsole
	{
		static readonly LinkedList<string> _lines = new LinkedList<string>();

		public override void Write(LogSeverity severity, string message, Exception ex = null, IDictionary<string, object> extra = null)
		{
			base.Write(severity, message, ex, extra);
			lock (_lines) {
				_lines.AddLast(GetMessageHeader(severity) + message + (ex == null ? "" : " " + ex));
				if (_lines.Count > 5000)
					_lines.RemoveFirst();
			}
		}

		public static void Clear()
		{
			lock (_lines)
				_lines.Clear();
		}

		public static string Last(string tag, int count)
		{
			lock (_lines)
				return string.Join("\n", _lines.Where(line => line.Contains(tag)).Reverse().Take(count)) + "\n";
		}
	}

	public class DeviceServiceHost : DeviceServiceBase
	{
		bool _phoneState;

		public DeviceServiceHost(IMessagingService msgService) : base(msgService)
		{
		}

		public override void ClearLogs() => LoggerConsoleHost.Clear();

		// A toast shows on the screen.
		public override void DevicePopup(string msg, PopUpTime length) => HostActivity.Print("(toast) " + msg);

		public override Task<string> GetLogsAsync(string tag, int lines) => Task.FromResult(LoggerConsoleHost.Last(tag, lines));

		public override Task LaunchAppSettingsAsync(string package)
		{
			HostActivity.Print("(system settings of " + package + " opened)");
			return Task.CompletedTask;
		}

		// No phone line on this machine: never in a call.
		public override Task<DeviceEventPhoneCallStatus> GetPhoneCallStatusAsync()
			=> Task.FromResult(new DeviceEventPhoneCallStatus(DateTime.UtcNow, CallEvent.Idle));

		public override void QuitApplication() => HostActivity.Quit();

		public override bool IsPhoneStateRunning => _phoneState;

		public override Task StartPhoneCallStateMessaging()
		{
			_phoneState = true;
			return Task.CompletedTask;
		}

		public override Task StopPhoneCallStateMessaging()
		{
			_phoneState = false;
			return Task.CompletedTask;
		}
	}

	public class LocationRetrieverHost : LocationRetrieverBase
	{
		public override bool IsLocationEnabled => true;

		public override bool OpenLocationSettings()
		{
			HostActivity.Print("(location settings opened)");
			return true;
		}
	}
}
