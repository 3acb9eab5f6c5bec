/*
 * Logging contract whose overloads combine a message or format string, an exception, a severity or
 * a dictionary of extended properties.
 */
using System;
using System.Collections.Generic;

namespace GarmeRia.Quavivio.ObneFen.Common.Client
{
    public interface IProcessorLogger
    {
        string Name { get; }

        void Log(string message);
        void Log(string message, LogSeverity logSeverity);
        void Log(string message, Exception exception);
        void Log(string message, Exception exception, LogSeverity logSeverity);
        void Log(Exception exception);
        void Log(Exception exception, LogSeverity logSeverity);
        /// <summary>
        /// A call with a string and one Exception binds to the message-and-exception overload
        /// rather than this params overload.
        /// </summary>
        void Log(string format, params object[] args);
        void Log(string format, LogSeverity logSeverity, params object[] args);
        void Log(string format, LogSeverity logSeverity, Exception exception, params object[] args);
        void Log(string message, IDictionary<string, object> extendedProperties);
    }
}
