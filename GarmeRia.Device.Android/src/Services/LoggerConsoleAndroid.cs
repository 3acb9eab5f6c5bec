using System;
using System.Collections.Generic;
using Android.Util;
using GarmeRia.Core.Services;

namespace GarmeRia.Device.Android.Services
{
    public class LoggerConsoleAndroid : LoggerConsole
    {
        /// <summary>
        /// Uses the base class key as the logcat tag when set, otherwise "GarmeRia".
        /// </summary>
        private string _tag
        {
            get {
                if (!string.IsNullOrEmpty(_key))
                    return _key;
                else
                    return "GarmeRia";
            }
        }        

        /// <summary>
        /// Write a log message.
        /// </summary>
        /// <param name="severity"></param>
        /// <param name="message"></param>
        /// <param name="ex"></param>
        /// <param name="extra"></param>
        public override void Write(LogSeverity severity, string message, Exception ex = null, IDictionary<string, object> extra = null)
        {
            // Undefined messages are dropped before any formatting is done.
            if (severity == LogSeverity.Undefined)
            {
                return;
            }

            // Logging must never throw into the caller, so formatting and write errors are
            // swallowed.
            try
            {
                var msg = severity.GetMessage(message, ex, extra);
                WriteAndroid(severity, msg);
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Writes a formatted message.
        /// Mobile Center will format the message using String.Format before sending to the server;
        /// Thus the length of the messages varies based upon messages
        /// The service does throttling and if many messages are sent within a period then the length may matter.
        /// This functions provides a standard way for log messages to be created on different platforms.
        /// </summary>
        /// <param name="severity"></param>
        /// <param name="format"></param>
        /// <param name="args"></param>
        public override void WriteFormatted(LogSeverity severity, string format, params object[] args)
        {
            if (severity == LogSeverity.Undefined)
            {
                return;
            }

            try
            {
                var msg = severity.GetMessgeFormatted(format, args);
                WriteAndroid(severity, msg);
            }
            catch
            {
                // ignored
            }
        }
        
        /// <summary>
        /// Write the message string to the console
        /// Has the Android specific console logging handling
        /// </summary>
        /// <param name="severity"></param>
        /// <param name="msg"></param>
        private void WriteAndroid(LogSeverity severity, string msg)
        {            
            if (severity == LogSeverity.Undefined)
            {
                return;
            }
            // Critical has no own Android level and shares Error; Debug maps to Verbose.
            switch (severity)
            {
                case LogSeverity.Critical:
                case LogSeverity.Error:
                    Log.Error(_tag, msg);
                    break;
                case LogSeverity.Warning:
                    Log.Warn(_tag, msg);
                    break;
                case LogSeverity.Info:
                    Log.Info(_tag, msg);
                    break;
                case LogSeverity.Debug:
                    Log.Verbose(_tag, msg);
                    break;
                // Unmapped severities are flagged as an error, and the message is still written at
                // warning level.
                default:
                    Log.Error(_tag, string.Format("LogSeverity of {0} is not accounted for!!!", severity));
                    Log.Warn(_tag, msg);
                    break;
            }
        }
    }

}
