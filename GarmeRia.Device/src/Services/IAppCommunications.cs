using System.Collections.Generic;
using System.Threading.Tasks;
using System;

namespace GarmeRia.Device.Services
{
    /// <summary>
    /// All apps communications, such as email, sms, sending data to server etc
    /// </summary>
    public interface IAppCommunications
    {
        /// <summary>
        /// Show a notification on the phones UI.
        /// </summary>
        /// <param name="title">Notification title</param>
        /// <param name="message">Notification message</param>
        /// <param name="ExtraData">optional dictionary for custom header for the app</param>
        void ShowNotification(string title, string message, IDictionary<string, string> ExtraData = null);

        /// <summary>
        /// Schedule a notification
        /// Default icon is 'Resource.Drawable.Icon'
        /// </summary>
        /// <returns>GUID of the notification. This GUID is used to cancel the notification from Cordova</returns>
        Task<string> ScheduleNotification(DateTime timeLocal, string title, string message, IDictionary<string, string> extraData = null);
    }
}
