/*
 * Message carrying a device token that is fixed at construction.
 */
using GarmeRia.Messaging.Common;
using System;

namespace QuaviVio.Core.UI.Messages
{
    /// <summary>
    /// FirebaseMaterial(xamarin) device token
    /// </summary>
    public class FirebaseMessageTokenMessage : MessageBase
    {

        public string Token { get; }

        public FirebaseMessageTokenMessage(string token)
        {
            // Null or empty tokens are rejected with an exception, so any instance that exists
            // holds a non-empty token.
            if (string.IsNullOrEmpty(token))
            {
                throw new ArgumentNullException("token cannot be null or empty.");
            }
            Token = token;
        }
    }
}
