/*
 * Implements the platform device service on Android: app exit, toasts, logcat reading and
 * clearing, opening app settings, placing calls and reporting call state. AudioManager and
 * TelephonyManager are fetched lazily from the application context and cached. Call-state
 * monitoring is started and stopped as a pair. On API 31 and later, a TelephonyCallback runs on
 * its own single-thread executor; on older levels, a PhoneStateListener is registered. Either way,
 * each state change is sent through the messaging service as a DeviceEventPhoneCallStatus
 * delivered on the UI thread.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Telephony;
using Android.Widget;
using GarmeRia.Device.Extensions;
using GarmeRia.Device.Services;
using GarmeRia.Device.Services.DeviceEvents;
using Java.Util.Concurrent;
using CATI.Core;
using JavaRuntime = Java.Lang.Runtime;
using GarmeRia.Core;
using GarmeRia.Messaging.Common.Model;
using GarmeRia.Messaging.Common.Services;


namespace GarmeRia.Device.Android.Services
{
    public class DeviceServiceAndroid : DeviceServiceBase
    {
        /// <summary>
        /// Returned when the audio mode is invalid or unrecognised. It lies outside the 0 to 2
        /// range of the CallState values returned below.
        /// </summary>
        private const int CALL_STATE_UNDEFINED = -1;

        /// <summary>
        /// Kept in addition to being passed to the base, so that the call-state listeners can be
        /// handed it; the constructor rejects null.
        /// </summary>
        private readonly IMessagingService _msgService;

        private AudioManager _audioManager = null;
        private TelephonyManager _telephonyManager = null;
        /// <summary>
        /// Set together with _executorService when listening starts on API 31 and later, and
        /// cleared together when it stops. A non-null value marks listening as active.
        /// </summary>
        private TelephonyCallback _telephonyCallback = null;
        private IExecutorService _executorService = null;
        /// <summary>
        /// Used instead of the callback and executor on API levels below 31.
        /// </summary>
        [Obsolete]
        private PhoneStateListener _phoneStateListener = null;
        

        public DeviceServiceAndroid(IMessagingService msgService) : base(msgService)
        {
            _msgService = msgService ?? throw new ArgumentNullException(nameof(msgService));
        }

        public AudioManager AudioManager
        {
            get
            {
                if (_audioManager == null)
                {
                    var context = global::Android.App.Application.Context;
                    // Cached after the first lookup. If the lookup returns null, the cast yields
                    // null and the next access tries again.
                    _audioManager = (AudioManager) context.GetSystemService(global::Android.Content.Context.AudioService);
                }
                return _audioManager;
            }
        }

        public TelephonyManager TelephonyManager
        {
            get
            {
                if (_telephonyManager == null)
                {
                    var context = global::Android.App.Application.Context;
                    _telephonyManager = (TelephonyManager) context.GetSystemService(global::Android.Content.Context.TelephonyService);
                }
                return _telephonyManager;
            }
        }

        public override void QuitApplication()
        {
            // FinishAffinity closes the current activity and those beneath it with the same
            // affinity. With no current activity, nothing happens.
            Plugin.CurrentActivity.CrossCurrentActivity.Current?.Activity?.FinishAffinity();
        }

        /// <summary>
        /// Clears the device Logs. Commonly the 'logcat' log service
        /// <see cref="GarmeRia.Device.Services.DeviceServiceBase.GetLogsAsync(string, int)"/>
        /// </summary>
        public override void ClearLogs()
        {
            // "logcat -c" empties the log buffer. The process is started and not waited for.
            var clearCommand = @"logcat -c";
            JavaRuntime.GetRuntime()?.Exec(clearCommand);
        }

        public override void DevicePopup(string msg, PopUpTime length)
        {            
            // Toasts are created on the UI thread, so a call from another thread re-enters this
            // method there and returns at once.
            if (ThreadHelper.OnUiThread == false)
            {
                ThreadHelper.RunOnUiThread(() =>
                {                    
                    DevicePopup(msg, length);
                });
                return;
            }

            // Any length other than Long shows a short toast.
            var time = length == PopUpTime.Long ? ToastLength.Long : ToastLength.Short;
            var toast = Toast.MakeText(Application.Context, msg, time);
            toast?.Show();
        }

        /// <summary>
        /// Get the logs calling: >logcat -d {tag}:V *:E
        /// -d option, dumps the log and exits
        /// {tag}:V is the verbose level for the tag being searched,
        /// *:E is the error level for all other tags.
        /// The newest lines come first.
        /// </summary>
        public override async Task<string> GetLogsAsync(string tag, int lineCount)
        {
            // The newest lines are at the end of logcat output, and a linked list lets the tail be
            // read and removed cheaply.
            var logLines = new System.Collections.Generic.LinkedList<string>();

            try
            {
                //Read Log and return as a string
                System.IO.StreamReader sr = null;
                // Example: tag "App" gives "logcat -d App:V *:E", which yields every level for
                // that tag and only errors from all other tags.
                string[] cmd = { "logcat", "-d", tag + ":V", "*:E" };
                var log = JavaRuntime.GetRuntime()?.Exec(cmd);
                if (log != null)
                {
                    sr = new System.IO.StreamReader(log.InputStream, System.Text.Encoding.UTF8);
                }

                if (sr != null)
                {
                    string logLine = null;
                    // Reads until the end of the stream. Blank lines are skipped, so they never
                    // count toward lineCount.
                    do
                    {
                        logLine = await sr.ReadLineAsync();
                        if (!string.IsNullOrEmpty(logLine))
                        {
                            logLines.AddLast(logLine);
                        }
                    } while (logLine != null);

                    sr.Close();
                }
            }
            catch (Exception ex)
            {
                // On failure, the lines read so far are still returned.
                Log.Warning("Exception while trying to get the logs", ex);
            }

            int count = 0;
            var logs = string.Empty;
            // Lines are taken from the end, so the result is newest first. Example: lines A, B, C
            // with lineCount 2 give "C\nB\n"; lineCount 0 or less gives an empty string.
            while (logLines.Count > 0 && count++ < lineCount)
            {
                logs += logLines.Last.Value + "\n";
                logLines.RemoveLast();
            }

            return logs;
        }

        public override Task LaunchAppSettingsAsync(string package)
        {
            Intent intent = new Intent("android.settings.APPLICATION_DETAILS_SETTINGS", global::Android.Net.Uri.Parse("package:" + package));
            // NewTask is required because the activity is started from the application context
            // rather than from an activity.
            intent.AddFlags(ActivityFlags.NewTask);
            var context = global::Android.App.Application.Context;
            context.StartActivity(intent);
            // The method completes synchronously; a failure to start the activity surfaces as an
            // exception from this call.
            return Task.FromResult(true);
        }

        /// <summary>
        /// Make a call launching the default Dial
        /// Uses the current context if available or the application context
        /// </summary>
        public override async Task<bool> MakeCallAsync(string phoneNumber)
        {
            // In debug configuration no call is placed; the dialer is opened instead.
            if (CatiApp.Config.Debug)
            {
                Log.Info($"Using 'LaunchDialerAsync' instead of 'MakeCallAsync' on debug mode!");
                return await LaunchDialerAsync(phoneNumber);
            }

            var context = global::Android.App.Application.Context;
            if (context == null)
            {
                return await LaunchDialerAsync(phoneNumber);
            }

            // The number is trimmed and given a leading plus. Example: " 4412345 " becomes
            // "+4412345"; null becomes "+".
            string formattedNumber = (phoneNumber ?? "").Trim();
            if (!formattedNumber.StartsWith("+", StringComparison.InvariantCulture))
            {
                formattedNumber = "+" + formattedNumber;
            }

            // ACTION_CALL dials directly rather than showing the dialer. NewTask lets it start
            // from the application context.
            var intent = new Intent(Intent.ActionCall)
                .AddFlags(ActivityFlags.NewTask | ActivityFlags.MultipleTask)
                .SetData(global::Android.Net.Uri.Parse($"tel:{formattedNumber}"));
            try
            {
                context.StartActivity(intent);
                return true;
            }
            catch (ActivityNotFoundException ex) {
                Log.Error("ActivityNotFoundException while running 'MakeCallAsync'",ex);
                return await LaunchDialerAsync(phoneNumber);
            }
            catch (Exception ex2)
            {                
                Log.Error($"Error while running 'MakeCallAsync'", ex2);
                return await LaunchDialerAsync(phoneNumber);
            }
        }

        public override Task<DeviceEventPhoneCallStatus> GetPhoneCallStatusAsync()
        {
            int callState = GetPhoneCallState();
            var evt = new DeviceEventPhoneCallStatus(DateTime.UtcNow, callState);
            return Task.FromResult(evt);
        }

        public int GetPhoneCallState()
        {
            // Derives the call state from the audio mode rather than from telephony. Ringtone maps
            // to Ringing; in-call, communication and call-screening map to Offhook; normal and
            // current map to Idle; invalid and unknown modes map to -1.
            var androidCallState = GetPhoneMode();
            switch (androidCallState)
            {
                case global::Android.Media.Mode.Invalid:
                    return CALL_STATE_UNDEFINED;
                case global::Android.Media.Mode.Current:
                    return (int) CallState.Idle;
                case global::Android.Media.Mode.Normal:
                    return (int) CallState.Idle;
                case global::Android.Media.Mode.Ringtone:
                    return (int) CallState.Ringing;
                case global::Android.Media.Mode.InCall:
                    return (int) CallState.Offhook;
                case global::Android.Media.Mode.InCommunication:
                    return (int) CallState.Offhook;
                case global::Android.Media.Mode.CallScreening:
                    return (int) CallState.Offhook;
                default:
                    // An unmapped mode is logged at critical level with both its number and its
                    // name, then reported as undefined.
                    Log.Critical($"Unexpected PhoneModeState {(int)androidCallState} ({androidCallState})");
                    return CALL_STATE_UNDEFINED;
            }
        }

        internal Mode GetPhoneMode()
        {
            // Goes through the property, which retries the system lookup when no manager is
            // cached.
            if (AudioManager == null)
            {
                Log.Error($"AudioManager is null, returning Mode.Invalid");
                return Mode.Invalid;
            }
            else
            {
                return AudioManager.Mode;
            }
        }

        public override bool IsPhoneStateRunning
        {
            get
            {
                // True while either kind of listener is registered. StopPhoneCallStateMessaging
                // clears whichever field was set.
                return _telephonyCallback != null || _phoneStateListener != null;
            }
        }

        /// <summary>
        /// Use this not the MessagingClient as this is for all aplications
        /// <see cref="GarmeRia.Messaging.Common.Services.IMessagingService"/>
        /// </summary>
        /// <returns>The phone call state messaging.</returns>
        public override Task StartPhoneCallStateMessaging()
        {
            Log.Info($"Start Listening to Phone Call State");

            // Implementation for Android SDK of 31 or greater
            if ((int)global::Android.OS.Build.VERSION.SdkInt >= 31)
            {
                // The null check makes repeated starts do nothing, so at most one callback is
                // registered.
                if (_telephonyCallback == null)
                {
                    _telephonyCallback = new MyTelephonyCallbackListener(this, _msgService);

                    // Callbacks arrive on this dedicated thread, not the UI thread; the listener
                    // asks the messaging service to deliver on the UI thread.
                    _executorService = Executors.NewSingleThreadExecutor();
                    TelephonyManager.RegisterTelephonyCallback(_executorService, _telephonyCallback);
                }                                       
            }
            else
            {
                if (_phoneStateListener == null)
                {
                    _phoneStateListener = new PhoneCallDetector(this, _msgService);

                    // Subscribes to both call state and signal strength. PhoneCallDetector only
                    // overrides the call-state handler.
                    TelephonyManager.Listen(_phoneStateListener, PhoneStateListenerFlags.CallStateChanged | PhoneStateListenerFlags.SignalStrength);
                }
            }

            return Task.CompletedTask;
        }

        public override Task StopPhoneCallStateMessaging()
        {
            Log.Info($"Stop Listening to Phone Call State");

            // Implementation for Android SDK of 31 or greater
            if ((int)global::Android.OS.Build.VERSION.SdkInt >= 31)
            {
                if (_telephonyCallback != null)
                {
                    // The callback is unregistered before the executor is shut down, so no further
                    // callbacks are handed to it. The next start creates a new executor.
                    TelephonyManager.UnregisterTelephonyCallback(_telephonyCallback);
                    _executorService.Shutdown();
                    _executorService = null;
                    _telephonyCallback = null;
                }
            }
            else
            {
                if (_phoneStateListener != null)
                {
                    // Listening with None removes every subscription for this listener.
                    TelephonyManager.Listen(_phoneStateListener, PhoneStateListenerFlags.None);
                    _phoneStateListener = null;
                }
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Callback used from API 31 on. The state arrives as a raw int and is forwarded unchanged
        /// in the event.
        /// </summary>
        internal class MyTelephonyCallbackListener : TelephonyCallback, TelephonyCallback.ICallStateListener, TelephonyCallback.ISignalStrengthsListener
        {
            private readonly DeviceServiceAndroid _parent;
            private readonly IMessagingService _msgService;

            internal MyTelephonyCallbackListener(DeviceServiceAndroid deviceServiceAndroid, IMessagingService msgService)
            {
                _parent = deviceServiceAndroid ?? throw new System.ArgumentNullException(nameof(deviceServiceAndroid));
                _msgService = msgService ?? throw new System.ArgumentNullException(nameof(msgService));
            }

            public void OnCallStateChanged(int state)
            {
                Log.Info($"{nameof(MyTelephonyCallbackListener)}.{nameof(OnCallStateChanged)} state = {state}");
                _msgService.Send(new DeviceEventPhoneCallStatus(DateTime.UtcNow, state), MessagingThread.Ui);
            }

            public void OnSignalStrengthsChanged(SignalStrength signalStrength)
            {
                // Signal strength changes are only logged.
                Log.Info($"{nameof(MyTelephonyCallbackListener)}.{nameof(OnSignalStrengthsChanged)} signal strength level = {signalStrength.Level}");
            }
        }

        /// <summary>
        /// Listener used below API 31. It receives the phone number along with the state, and both
        /// are written to the log.
        /// </summary>
        [Obsolete]
        internal class PhoneCallDetector : PhoneStateListener
        {
            private readonly DeviceServiceAndroid _parent;
            private readonly IMessagingService _msgService;

            internal PhoneCallDetector(DeviceServiceAndroid deviceServiceAndroid, IMessagingService msgService)
            {
                _parent = deviceServiceAndroid ?? throw new System.ArgumentNullException(nameof(deviceServiceAndroid));
                _msgService = msgService ?? throw new System.ArgumentNullException(nameof(msgService));
            }

            [Obsolete]
            public override void OnCallStateChanged([global::Android.Runtime.GeneratedEnum] CallState state, string phoneNumber)
            {
                base.OnCallStateChanged(state, phoneNumber);
                Log.Info($"{nameof(PhoneCallDetector)}.{nameof(OnCallStateChanged)} CallState {state} and PhoneNumber {phoneNumber}");
                // The state enum is cast to its int value, so both listener kinds send the same
                // event shape.
                _msgService.Send(new DeviceEventPhoneCallStatus(DateTime.UtcNow, (int)state), MessagingThread.Ui);
            }
        }
        
    }
}
