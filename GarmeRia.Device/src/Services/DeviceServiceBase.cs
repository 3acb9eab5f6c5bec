/*
 * Provides shared device actions for platform subclasses, including clipboard, file picking,
 * sharing, launching URIs, the store and the phone dialer, plus permission checks through
 * Plugin.Permissions. It also keeps a registry of device events built by DeviceEventFactory, all
 * gated by one listening flag. Events can be registered before or after
 * StartNetworkEventMessaging: registration stores them, and the flag decides whether they start
 * now or when listening begins. StopNetworkEventMessaging stops them but keeps them registered, so
 * a later start restarts the same objects.
 */
using GarmeRia.Device.Models;
using GarmeRia.Device.Services.DeviceEvents;
using Plugin.Permissions.Abstractions;
using System.Threading.Tasks;
using Xamarin.Essentials;
using FileInfo = GarmeRia.Device.Models.FileInfo;
using PermissionStatus = Plugin.Permissions.Abstractions.PermissionStatus;
using System;
using GarmeRia.Core;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using GarmeRia.Messaging.Common.Services;
using System.Linq;

namespace GarmeRia.Device.Services
{
    public abstract class DeviceServiceBase : IDeviceService
    {
        private readonly IMessagingService _msgService;
        private readonly DeviceEventFactory _deviceEventFactory;

        public abstract void ClearLogs();
        public abstract void DevicePopup(string msg, PopUpTime length);
        public abstract Task<string> GetLogsAsync(string tag, int lines);
        public abstract Task LaunchAppSettingsAsync(string package);
        public abstract Task<DeviceEvents.DeviceEventPhoneCallStatus> GetPhoneCallStatusAsync();
        public abstract void QuitApplication();
        public abstract bool IsPhoneStateRunning { get; }
        public abstract Task StartPhoneCallStateMessaging();
        public abstract Task StopPhoneCallStateMessaging();

        /// <summary>
        /// Holds one event object per type. The keys are the registered set, whether or not those
        /// events are currently started.
        /// </summary>
        private Dictionary<DeviceEventType, IDeviceEvent> _deviceEvents = new Dictionary<DeviceEventType, IDeviceEvent>();

        public DeviceServiceBase(IMessagingService msgService)
        {
            _msgService = msgService ?? throw new ArgumentNullException(nameof(msgService));
            _deviceEventFactory = new DeviceEventFactory(_msgService);
        }

        /// <summary>
        /// Acts as the master switch. While it is false, registered events are held but not
        /// started, and StartDeviceEvents and RemoveDeviceEvent read it to decide whether to start
        /// or stop an event themselves.
        /// </summary>
        public bool ListeningForNetworkEvents { get; private set; } = false;

        public void StartNetworkEventMessaging()
        {
            // A second call while already listening does nothing, so no registered event is
            // started twice.
            if (!ListeningForNetworkEvents)
            {
                foreach(var thisEvent in _deviceEvents.Values)
                {
                    thisEvent.StartEvent();
                }
                ListeningForNetworkEvents = true;
            }
        }

        /// <summary>
        /// Registers each requested type once. A type already present is logged and skipped, and a
        /// type the factory returns null for is not stored. A new event starts immediately only
        /// when listening is on. A null array does nothing, not even the warning below.
        /// </summary>
        public void StartDeviceEvents(DeviceEventType[] messages)
        {
            if (messages != null)
            {
                foreach (var msg in messages)
                {
                    if (_deviceEvents.ContainsKey(msg))
                    {
                        Log.Info($"{msg} already started else-where");
                    }
                    else
                    {
                        var device = _deviceEventFactory.GetDeviceEvent(msg);
                        if (device != null)
                        {
                            if (ListeningForNetworkEvents)
                            {
                                device.StartEvent();
                            }
                            _deviceEvents.Add(msg, device);
                        }
                    }
                }

                // Logged after any non-null call made before listening starts, even one with an
                // empty array.
                if (!ListeningForNetworkEvents)
                {
                    Log.Warning(@"Registered for DeviceMessageType but the services are not started.  Call StartNetworkEventMessaging() to start the services.");

                }
            }
        }

        public DeviceEventType[] GetCurrentListOfActiveDeviceEvents()
        {
           // ToArray copies the keys, so the caller gets a snapshot that later changes do not
           // affect; it includes events registered but not yet started.
           return _deviceEvents.Keys.ToArray();
        }

        /// <summary>
        /// Unknown types are logged and skipped, and a null array does nothing.
        /// </summary>
        public void RemoveDeviceEvent(DeviceEventType[] messages)
        {
            if (messages != null)
            {
                foreach (var msg in messages)
                {
                    if (!_deviceEvents.ContainsKey(msg))
                    {
                        Log.Info($"{msg} not in the set of running messages");
                    }
                    else
                    {
                        // An event is stopped only while listening, because with the flag off it
                        // was either never started or already stopped by
                        // StopNetworkEventMessaging.
                        if (ListeningForNetworkEvents)
                        {
                            _deviceEvents[msg].StopEvent();
                        }
                        _deviceEvents.Remove(msg);
                    }
                }

                // The flag stays on even with nothing registered, so an event added later starts
                // right away.
                if (ListeningForNetworkEvents && _deviceEvents.Count <= 0)
                {
                    Log.Warning(@"All DeviceMessageTypes have been removed but the class is still set to listen for items when they are added");
                }
            }
        }

        public void StopNetworkEventMessaging()
        {
            if (ListeningForNetworkEvents)
            {
                // The flag is cleared before stopping, and the events stay registered so
                // StartNetworkEventMessaging can restart them.
                ListeningForNetworkEvents = false;
                foreach (var thisEvent in _deviceEvents.Values)
                {
                    thisEvent.StopEvent();
                }
            }
        }

        public async Task<string> ClipboardGetTextAsync()
            => await Clipboard.GetTextAsync();

        public async Task ClipboardSetTextAsync(string text)
            => await Clipboard.SetTextAsync(text);

        /// <summary>
        /// Returns null when the picker yields no result or when anything throws; errors are logged
        /// rather than rethrown. On success the FileInfo carries a stream opened here and not
        /// closed here, so the caller has to dispose it.
        /// </summary>
        public async Task<FileInfo> GetDeviceFileThroughPickerAsync()
        {
            FileInfo fileInfo = null;
            try
            {
                
                var result = await FilePicker.PickAsync();

                if (result != null)
                {

                    fileInfo = new FileInfo
                    (
                        result.FileName,
                        result.FullPath
                    );
                    fileInfo.ContentType = result.ContentType;
                    fileInfo.Stream = await result.OpenReadAsync();
                }
                   
            }
            catch (Exception ex)
            {
                Log.Error("Error while using the FilePicker", ex);
            }
            return fileInfo;
        }

        public async Task LaunchNativeShareAsync(string chooserTitle, string subject, string message, string link = null)
        {
            var request = new ShareTextRequest
            {
                Title = chooserTitle,
                Subject = subject,
                Text = message,
                Uri = string.IsNullOrEmpty(link) == false ? link : null
            };
            await Share.RequestAsync(request);
        }

        public async Task LaunchNativeShareAsync(string chooserTitle, string filePath, string mimeType)
        {
            var file = new ShareFile(filePath, mimeType);
            var request = new ShareFileRequest
            {
                Title = chooserTitle,
                File = file
            };
            await Share.RequestAsync(request);
        }

        public async Task<bool> LaunchUriAsync(string uri)
        {
            // When no app can handle the URI, the failure is logged and false is returned without
            // any attempt to open it.
            if (!await Launcher.CanOpenAsync(uri))
            {
                Log.Error("Unable to open uri " + uri);
                return false;
            }

            return await Launcher.TryOpenAsync(uri);
        }

        public async Task LaunchStoreAsync(string packageId)
        {
            // On Android the store app scheme is tried first, with the web store page as the
            // fallback. Other platforms open the app store page with a write-review action. Open
            // results are not returned to the caller.
            if(Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.Android)
            {
                if (!(await Launcher.TryOpenAsync("market://details?id=" + packageId)))
                    await Launcher.TryOpenAsync("https://play.google.com/store/apps/details?id=" + packageId);
    
            }
            else
            {
                await Launcher.TryOpenAsync("itms-apps://itunes.apple.com/app/id" + packageId + "?action=write-review");
            }
            
           
        }

        /// <summary>
        /// This is virtual so a platform subclass can place the call differently; by default it
        /// only opens the dialer.
        /// </summary>
        public virtual async Task<bool> MakeCallAsync(string phoneNumber)
        {
            return await LaunchDialerAsync(phoneNumber);
        }

        public virtual async Task<bool> LaunchDialerAsync(string phoneNumber)
        {
            bool success = false;
            // Trims the number, removes all spaces, collapses a doubled plus, then forces a
            // leading plus. For example " 12 34 " becomes "1234" and then "+1234", and null
            // becomes "" and then "+".
            var dial = (phoneNumber ?? "").Trim().Replace(" ", "").Replace("++", "+");

            if (!dial.StartsWith("+"))
                dial = "+" + dial;

            // Rewrites a leading 030, or 856 followed by 30, to 030 and drops the plus. For
            // example "+85630123" becomes "030123", and "+030123" also becomes "030123".
            if (Regex.IsMatch(dial, @"^\+?030") || Regex.IsMatch(dial, @"^\+?856\s*30"))
                dial = Regex.Replace(dial, @"^\+?(856|0)\s*30", "030");

            var uri = "tel:" + dial;

            try
            {
                Log.Info("Calling " + dial);
                if (await Launcher.CanOpenAsync(uri))
                {
                    success =  await Launcher.TryOpenAsync(uri);
                }

                // When the tel: URI cannot be opened or opening it fails, the Essentials dialer is
                // used instead. Success is reported as true once Open returns without throwing.
                if (!success)
                {
                    PhoneDialer.Open(dial);
                    success = true;
                }
            }
            catch (ArgumentNullException ex)
            {
                // PhoneDialer.Open throws this for a null or white-space number. Every failure
                // path returns false rather than propagating the exception.
                Log.Error($"Number '{dial}' was null or white space", ex);
                success = false;
            }
            catch (FeatureNotSupportedException ex)
            {
                Log.Error("Phone Dialer is not supported", ex);
                success = false;
            }
            catch (Exception ex)
            {
                Log.Error("Unexpected Exception while using the phone dialoer", ex);
                success = false;
            }


            return success;
        }

        public async Task<PermissionStatus> GetPermissionStatusAsync(Permission permission)
        {
            return await Plugin.Permissions.CrossPermissions.Current.CheckPermissionStatusAsync(permission);
        }

        /// <summary>
        /// Collects the permissions not yet granted and requests them together in one call. It
        /// returns Granted when nothing needed requesting or every request was granted; otherwise
        /// it returns the first non-granted result in input order. A permission missing from the
        /// result counts as granted.
        /// </summary>
        public async Task<PermissionStatus> GetAndRequestPermissionStatusAsync(Permission[] permissions)
        {
            var showRational = (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.Android);

            var requestPermissions = new List<Permission>();

            foreach (var p in permissions)
            {
                var permission = await GetPermissionStatusAsync(p);

                if (permission != PermissionStatus.Granted)
                {
                    requestPermissions.Add(p);

                    if (showRational)
                    {
                        await Plugin.Permissions.CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(p);
                    }

                }
            }

            if (requestPermissions.Count > 0)
            {
                var result = await Plugin.Permissions.CrossPermissions.Current.RequestPermissionsAsync(requestPermissions.ToArray());

                foreach (var p in requestPermissions)
                {
                    if (result.ContainsKey(p) && result[p] != PermissionStatus.Granted)
                    {
                        return result[p];
                    }
                }
            }
            return PermissionStatus.Granted;
        }

        /// <summary>
        /// Returns true only if every permission passes, stopping and logging at the first failure;
        /// an empty array returns true. Contacts also passes with Unknown, while every other
        /// permission must be Granted.
        /// </summary>
        public async Task<bool> HasPermissionsAsync(Permission[] permissions)
        {
            bool good = true;

            foreach (var p in permissions)
            {
                var permission = await GetPermissionStatusAsync(p);

                if (p != Permission.Contacts)
                {
                    good = (permission == PermissionStatus.Granted);
                }
                else
                {
                    good = (permission == PermissionStatus.Granted || permission == PermissionStatus.Unknown);
                }

                if (!good)
                {
                    Log.Info($"Permission that failed: {p} {permission}");
                    break;
                }
            }
            return good;
        }

     



    }
}
