using System;
using System.Runtime.CompilerServices;
using Firebase.Messaging;
using Java.Lang;

namespace QuaviVio.Driod.Extensions
{
    public static class RemoteMessageExtensions
	{
        /// <summary>
        /// Builds a JSON-like text of the message for logging, for example { "notification":{
        /// "title":"T" }, "data":[ { "k":"v" } ] }. Only double quotes are escaped, so the result
        /// is meant for logs and is not guaranteed to parse.
        /// </summary>
        public static string ToJsonString(this RemoteMessage message)
		{
            // This is Java.Lang.StringBuilder, which is why Length() is called as a method.
            StringBuilder builder = new StringBuilder();

            // Add notifications
            RemoteMessage.Notification notification = message.GetNotification();
            if (notification != null)
            {
                StringBuilder notificationBuilder = new StringBuilder();

                if (!string.IsNullOrWhiteSpace(notification?.Title))
                {
                    //we've at least added something to output, so add a comma.
                    if (notificationBuilder.Length() > 0)
                    {
                        notificationBuilder.Append(", ");
                    }

                    notificationBuilder.Append("\"title\":\"" + notification.Title.Replace("\"", "\\\"") + "\"");
                }

                if (!string.IsNullOrWhiteSpace(notification?.Body))
                {
                    //we've at least added something to output, so add a comma.
                    if (notificationBuilder.Length() > 0)
                    {
                        notificationBuilder.Append(", ");
                    }

                    notificationBuilder.Append("\"body\":\"" + notification.Body.Replace("\"", "\\\"") + "\"");
                }

                if (!string.IsNullOrWhiteSpace(notification?.Tag))
                {
                    //we've at least added something to output, so add a comma.
                    if (notificationBuilder.Length() > 0)
                    {
                        notificationBuilder.Append(", ");
                    }

                    // The tag is added without escaping quotes, unlike the other fields.
                    notificationBuilder.Append("\"tag\":\"" + notification.Tag + "\"");
                }

                // The link is checked only for null, so an empty link still produces a "link"
                // entry.
                if (notification.Link != null)
                {
                    //we've at least added something to output, so add a comma.
                    if (notificationBuilder.Length() > 0)
                    {
                        notificationBuilder.Append(", ");
                    }

                    notificationBuilder.Append("\"link\":\"" + notification.Link.ToString().Replace("\"", "\\\"") + "\"");
                }

                //we've at least added something to output, so add a comma.
                if (builder.Length() > 0)
				{
					builder.Append(", ");
				}

				builder.Append(string.Format("\"notification\":{{ {0} }}", notificationBuilder));
            }

            // Add data
            // Check if data was included.
            if (message.Data != null)
            {
                StringBuilder dataBuilder = new StringBuilder();
                foreach (string key in message.Data.Keys)
                {
                    if (dataBuilder.Length() > 0)
                    {
                        dataBuilder.Append(", ");
                    }

                    // Each data entry becomes its own single-key object inside an array, not a
                    // field of one object.
                    dataBuilder.Append("{ \"" + key.Replace("\"", "\\\"") + "\":\"" + message.Data[key].Replace("\"", "\\\"") + "\" }");
                }

                //we've at least added something to output, so add a comma.
                if (builder.Length() > 0)
                {
                    builder.Append(", ");
                }

                builder.Append(string.Format("\"data\":[ {0} ]", dataBuilder));
            }

			return string.Format("{{ {0} }}", builder);
		}
	}
}
