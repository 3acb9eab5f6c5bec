/*
 * Contract for sending messages by type and for adding or removing per-subscriber callbacks for a
 * message type.
 */
using System;

using GarmeRia.Messaging.Common.Model;

namespace GarmeRia.Messaging.Common.Services
{
    public interface IMessagingService
    {
        /// <summary>
        /// Leaving out thread sends with MessagingThread.Current.
        /// </summary>
        void Send<T>(T message, MessagingThread thread = MessagingThread.Current) where T : MessageBase;

        void Subscribe<T>(object subscriber, Action<IMessagingService, T> callback) where T : MessageBase ;

        void Unsubscribe<T>(object subscriber) where T : MessageBase;
    }
}
