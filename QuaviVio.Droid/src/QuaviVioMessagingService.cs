/*
 * Handles Firebase Cloud Messaging events for the app. A new registration token is logged, saved
 * in the local AppDatabase and announced to the app's messaging service. An incoming message is
 * logged as JSON and reduced to a title and a body. If the app is in the foreground the message is
 * shown inside the app; otherwise it is posted as an Android notification that reopens
 * MainActivity with the message data.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using QuaviVio.Core;
using QuaviVio.Core.Services;
using QuaviVio.Core.UI.Messages;
using Firebase.Messaging;
using Android.Content;
using QuaviVio.Droid;
using QuaviVio.Driod.Extensions;
using GarmeRia.Core;
using GarmeRia.FileSystem.NetStandardAndroid;
using GarmeRia.FileSystem.Common;
using GarmeRia.Messaging.Common;
using AndroidX.Core.App;

namespace QuaviVio.Driod
{
    [Service(Name = "quavivio.droid.QuaviVioMessageService", Exported = false)]
    [IntentFilter(new[] {"com.google.firebase.MESSAGING_EVENT"})]
    public class QuaviVioMessagingService : FirebaseMessagingService
    {

        public override void OnNewToken(string fcmToken)
        {
            base.OnNewToken(fcmToken);

            Log.Info("Firebase registration token: " + fcmToken);
            StoreToken(fcmToken);
            NotifyTokenUpdated(fcmToken);
        }


        public override void OnMessageReceived(RemoteMessage remoteMessage)
        {
            base.OnMessageReceived(remoteMessage);

            Log.Info("OnMessageReceived");
            var json = remoteMessage.ToJsonString();
            Log.Info(json);

            // Check for notification payload message.
            string title = remoteMessage.GetNotification()?.Title;
            // The title comes from the notification payload, then from the data entry "title",
            // then from a fixed text. A data-only message with {"title":"A"} gives "A", and a
            // message with neither gives the fixed text. Whitespace-only values count as missing.
            if(string.IsNullOrWhiteSpace(title) && remoteMessage.Data.ContainsKey("title"))
            {
                title = remoteMessage.Data["title"];
            }

            if(string.IsNullOrWhiteSpace(title))
            {
                Log.Error("title is null or empty, using hard-coded fallback");
                title = "QuaviVio";
            }

            string body = remoteMessage.GetNotification()?.Body;
            // The body follows the same order, using the data key "message".
            if(string.IsNullOrWhiteSpace(body) && remoteMessage.Data.ContainsKey("message"))
            {
                body = remoteMessage.Data["message"];
            }

            if(string.IsNullOrWhiteSpace(body))
            {
                Log.Error("message is null or empty, using hard-coded fallback");
                body = "There is a new task/survey available for you in QuaviVio. Hurry and go to My Tasks before it expires!";
            }


            // In the foreground the data goes to the running app; otherwise the system
            // notification carries it as intent extras.
            if (QuaviVioApp.InForeground)
            {
                QuaviVioApp.SendInAppNotification(title, body, remoteMessage.Data);
            }
            else
            {
                SendAndroidNotification(this, title, body, remoteMessage.Data);
            }
        }

        private void StoreToken(string token)
        {
            //Android version doesn't seem to have the file lock problem iOS has, need to investigate this more.
            IFileSystemMobile fileSystem = new FileSystemMobileAndroid();
            // A new file system object and a new database object are made on each call, not shared
            // with the running app.
            AppDatabase _appDb = new AppDatabase(fileSystem);

            _appDb.PutString("FCMTokenId", token);
            Log.Info("New Token: " + token + "\n");
        }

        private void NotifyTokenUpdated(string token)
        {
            GarmeRia.Messaging.Common.Services.IMessagingService messagingService = QuaviVioLoadApp.GetMessagingService();
            // Lets other parts of the app learn of the new token through the shared messaging
            // service.
            messagingService.Send(new FirebaseMessageTokenMessage(token));
        }

        // Public and static, so it can be called with any Context. The intent starts MainActivity
        // as a launcher entry with ClearTop, which clears any activities above it if it is already
        // running. Each data entry becomes a string extra.
        public static void SendAndroidNotification(Context context, string title, string messageBody, IDictionary<string, string> data)
        {
            var intent = new Intent(context, typeof(MainActivity));
            intent.AddFlags(ActivityFlags.ClearTop);
            intent.SetAction(Intent.ActionMain);
            intent.AddCategory(Intent.CategoryLauncher);
            if(data != null)
            {
                foreach (string key in data.Keys)
                {
                    intent.PutExtra(key, data[key]);
                }
            }

            // Android 12 (S) and later require an explicit mutability flag on pending intents, so
            // Mutable is added only on those versions.
            PendingIntentFlags Flags = Build.VERSION.SdkInt >= BuildVersionCodes.S ? PendingIntentFlags.OneShot | PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Mutable : PendingIntentFlags.OneShot | PendingIntentFlags.UpdateCurrent;
            // A fixed request code plus OneShot and UpdateCurrent means each new notification's intent stands in for
            // the earlier one.
            var pendingIntent = PendingIntent.GetActivity(context, MainActivity.NOTIFICATION_ID, intent, Flags);

            var notificationBuilder = new NotificationCompat.Builder(context, MainActivity.CHANNEL_ID)
                                          .SetSmallIcon(Resource.Drawable.icon)
                                          .SetContentTitle(title)
                                          .SetContentText(messageBody)
                                          .SetAutoCancel(true)
                                          .SetContentIntent(pendingIntent);

            var notificationManager = NotificationManagerCompat.From(context);
            // Posting under the fixed NOTIFICATION_ID replaces any notification already shown with
            // that id, so only the latest message stays visible.
            notificationManager.Notify(MainActivity.NOTIFICATION_ID, notificationBuilder.Build());
        }
    }
}
