/*
 * Carries a location error code with an optional message and exception. The copy constructor
 * passes all three fields of another instance to the main constructor.
 */
using GarmeRia.Messaging.Common;
using System;

namespace GarmeRia.Device.Models
{
    public class LocationErrorMessage : MessageBase
    {
        public LocationErrorMessage(LocationErrorMessage evt) : this(evt.Error, evt.Message, evt.Exception) { }

        public LocationErrorMessage(LocationError error, string msg = null, Exception ex = null)
        {
            Error = error;
            Message = msg;
            Exception = ex;
        }
        public LocationError Error { get; }

        public string Message { get; }

        public Exception Exception { get; }

    }
}
