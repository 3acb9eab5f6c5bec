using System.Threading.Tasks;
using GarmeRia.Device.Models;
using GarmeRia.Device.Services.DeviceEvents;
using Plugin.Permissions.Abstractions;

namespace GarmeRia.Device.Services
{
    /// <summary>
    /// All device communications, such as email, sms, sending data to server etc
    /// </summary>
    public interface IDeviceService
    {
        /// <summary>
        /// Clear the should current log. It does not delete archived logs
        /// </summary>
        void ClearLogs();

        /// <summary>
        /// Shows a brief message on the device. length chooses between a short and a long display.
        /// </summary>
        void DevicePopup(string msg, PopUpTime length);

        /// <summary>
        /// Get all the log data for a single tag
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="lines">Number of lines of logs you want. Use 100 if you unsure.</param>
        /// <remarks>iOS will just return the whole log each time because of implementation limits</remarks>
        Task<string> GetLogsAsync(string tag, int lines);

        /// <summary>
        /// True between StartNetworkEventMessaging and StopNetworkEventMessaging.
        /// </summary>
        bool ListeningForNetworkEvents { get; }

        /// <summary>
        /// Close down the apps, this will kill it in native world, so data is not saved if currently being written etc. 
        /// Android users this Systems.Exit
        /// iOS just ignores this
        /// </summary>
        void QuitApplication();

        /// <summary>
        /// Pair with StopNetworkEventMessaging; ListeningForNetworkEvents reports whether messaging
        /// is active.
        /// </summary>
        void StartNetworkEventMessaging();
        /// <summary>
        /// Adds to the active event set, which GetCurrentListOfActiveDeviceEvents and
        /// RemoveDeviceEvent read and change.
        /// </summary>
        void StartDeviceEvents(DeviceEventType[] messages);

        /// <summary>
        /// Get the current list of device events the service is running for
        /// </summary>
        DeviceEventType[] GetCurrentListOfActiveDeviceEvents();

        /// <summary>
        /// Remove device events for the service to run and stop them if possible
        /// </summary>
        void RemoveDeviceEvent(DeviceEventType[] messages);

        /// <summary>
        /// Stops what StartNetworkEventMessaging began.
        /// </summary>
        void StopNetworkEventMessaging();

        Task<string> ClipboardGetTextAsync();

        Task ClipboardSetTextAsync(string text);

        /// <summary>
        /// Opens the phone call dialler. It does not make any phone calls and is 
        /// deemeded secure for any apps without the required permissions as it requires user interaction
        /// </summary>
        Task<bool> LaunchDialerAsync(string phoneNumber);

        /// <summary>
        /// Attempt to make a phone call. It just does not open the dialler
        /// </summary>
        Task<bool> MakeCallAsync(string phoneNumber);

        Task<PermissionStatus> GetPermissionStatusAsync(Permission permission);

        /// <summary>
        /// Asks for the permissions that are not granted and returns one combined status for the
        /// whole array.
        /// </summary>
        Task<PermissionStatus> GetAndRequestPermissionStatusAsync(Permission[] permissions);

        /// <summary>
        /// Checks only and never prompts, unlike GetAndRequestPermissionStatusAsync.
        /// </summary>
        Task<bool> HasPermissionsAsync(Permission[] permissions);


        /// <summary>
        /// Get the current status of the Phone's cal state
        /// </summary>
        Task<DeviceEventPhoneCallStatus> GetPhoneCallStatusAsync();

        /// <summary>
        /// Is the phone call listener been started up
        /// </summary>
        bool IsPhoneStateRunning { get;  }
        /// <summary>
        /// Starts the phone call listener; IsPhoneStateRunning reflects this.
        /// </summary>
        Task StartPhoneCallStateMessaging();
        /// <summary>
        /// Stops the phone call listener started by StartPhoneCallStateMessaging.
        /// </summary>
        Task StopPhoneCallStateMessaging();


        /// <summary>
        /// Let a user pick a file from the file finder / pickers apps
        /// </summary>
        /// <returns></returns>
        Task<FileInfo> GetDeviceFileThroughPickerAsync();
 
        /// <summary>
        /// Open an custom uri in the phones normal apps. Unlike LauchNativeShareAsync, this opens apps custom uri link in the phones apps.
        ///
        /// Example of this is http:// link or mail:// 
        /// </summary>
        /// <param name="uri"></param>
        /// <returns></returns>
        Task<bool> LaunchUriAsync(string uri);

        /// <summary>
        /// Launch the store for this package on the device : iOS (App store), Android (Google Play)
        /// 
        /// Use LaunchUriAsync instead for website link support
        /// </summary>
        Task LaunchStoreAsync(string packageId);

        /// <summary>
        /// Opens the settings page for the given package.
        /// </summary>
        Task LaunchAppSettingsAsync(string package);

        // https://developer.android.com/training/sharing/send
        Task LaunchNativeShareAsync(
            string chooserTitle,  // Set this title for the picker to appear with when sharing this message. 
            string subject, // When the recipient might be an email app, this value is the subject of an email
            string message, // Message to be shared
            string link);

        // https://developer.android.com/training/camera/photobasics
        Task LaunchNativeShareAsync(
            string chooserTitle, // Set this title for the picker to appear with when sharing this message. 
            string filePath, // Types of file being shared, e.g. "image/*"
            string mimeType); 
    }

   
}
