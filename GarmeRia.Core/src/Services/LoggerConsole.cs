using System;
using System.Collections.Generic;

namespace GarmeRia.Core.Services
{
    /// <summary>
    /// Basic logger to write to console.
    /// </summary>
    public class LoggerConsole : ILogger
    {
        /// <summary>
        /// Read only by this class's GetMessageHeader. The Write methods build their header through
        /// LogSeverityExtensions.
        /// </summary>
        protected string _key = null;

        public void SetLogKey(string key)
        {
            _key = key;
        }


        /// <summary>
        /// Basic write
        /// </summary>
        public virtual void Write(LogSeverity severity, string message, Exception ex = null,
            IDictionary<string, object> extra = null)
        {
            // NoLog severity writes nothing.
            if (severity == LogSeverity.NoLog) return;

            // Any failure while building or writing the message is swallowed, so logging never
            // throws to the caller.
            try
            {
                var logMessage = LogSeverityExtensions.GetMessage(severity, message, ex, extra);

                Console.WriteLine(logMessage);
            }
            catch
            {
                //Use caution here, Had lots of issues with Android specific
                //logging routines failing and crashing the os.
            }
        }

        /// <summary>
        /// Basic write using string.format, to replace brackets {} with param vars passed in order.
        /// "this is a parameter {0}": "param"
        /// </summary>
        /// <param name="severity">Severity of message</param>
        /// <param name="format">string message with {&lt;digit>} place holders</param>
        /// <param name="args">variable vars to be used in order</param>
        public virtual void WriteFormatted(LogSeverity severity, string format, params object[] args)
        {
            // NoLog severity writes nothing.
            if (severity == LogSeverity.NoLog) return;

            try
            {
                // A format with more placeholders than args throws FormatException. It is
                // swallowed here, so nothing is written.
                var logMessage = LogSeverityExtensions.GetMessgeFormatted(severity, format, args);

                Console.WriteLine(logMessage);


            }
            catch
            {
                //Use caution here, Had lots of issues with Android specific
                //logging routines failing and crashing the os.
            }
        }

        /// <summary>
        /// With key "App" and Warning, this returns "App-Warn: ". Without a key it returns "Warn:
        /// ".
        /// </summary>
        public string GetMessageHeader(LogSeverity severity)
        {
            if (!String.IsNullOrEmpty(_key))
            {
                return _key + "-" + severity.GetDisplayString() + ": ";
            }

            return severity.GetDisplayString() + ": ";
        }
    }
}
