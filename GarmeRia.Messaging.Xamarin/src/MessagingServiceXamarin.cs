using System;
using GarmeRia.Device.Extensions;
using GarmeRia.Messaging.Common;
using GarmeRia.Messaging.Common.Model;
using GarmeRia.Messaging.Common.Services;
using Xamarin.Forms;

namespace GarmeRia.Messaging.Xamarin
{
    /// <summary>
    /// IMessagingService over Xamarin.Forms' MessagingCenter: the message type's full name is the
    /// topic, this service is the sender, and each subscriber of that type receives the message on
    /// the thread Send asks for.
    /// </summary>
    public class MessagingServiceXamarin : IMessagingService
    {
        public void Send<T>(T message, MessagingThread thread = MessagingThread.Current) where T : MessageBase
        {
            Action send = () => MessagingCenter.Send<IMessagingService, T>(this, typeof(T).FullName, message);
            switch (thread)
            {
                case MessagingThread.RunOnUiThread:
                    ThreadHelper.RunOnUiThread(send);
                    break;
                case MessagingThread.OffUiThread:
                    ThreadHelper.RunOffUiThread(send);
                    break;
                case MessagingThread.NewBackground:
                    ThreadHelper.RunOnNewBackgroundThread(send);
                    break;
                default:
                    send();
                    break;
            }
        }

        /// <summary>
        /// MessagingCenter is shared by the whole app, so messages of type T sent through any
        /// instance reach the callback. It holds the subscriber weakly, so a collected subscriber
        /// stops receiving.
        /// </summary>
        public void Subscribe<T>(object subscriber, Action<IMessagingService, T> callback) where T : MessageBase
        {
            MessagingCenter.Subscribe<IMessagingService, T>(subscriber, typeof(T).FullName, callback);
        }

        public void Unsubscribe<T>(object subscriber) where T : MessageBase
        {
            MessagingCenter.Unsubscribe<IMessagingService, T>(subscriber, typeof(T).FullName);
        }
    }
}
