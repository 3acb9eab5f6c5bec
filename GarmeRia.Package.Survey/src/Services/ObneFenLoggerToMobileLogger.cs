/*
 * Implements the survey engine's logger interface by sending every Log overload through one filter
 * and then writing to the app's static MobileLog. Overloads that take an engine severity turn it
 * into the app's severity through a shared static map before writing. Overloads without a severity
 * are filtered as Highlight and written as Info, and exception-only overloads are filtered as
 * Error. Format overloads build the final text first, so the filter checks exactly what would be
 * written.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GarmeRia.Core;
using GarmeRia.Core.Services;
using GarmeRia.Quavivio.ObneFen.Common.Client;
using ObneFenLogSeverity = GarmeRia.Quavivio.ObneFen.Common.Client.LogSeverity;
using LogSeverity = GarmeRia.Core.Services.LogSeverity;
using MobileLog = GarmeRia.Core.Log;

namespace GarmeRia.Package.Survey.Services
{
    /// <summary>
    /// Adapts the survey engine's logger interface onto the app's static log, prefixing messages
    /// with "ObneFen:" and dropping filtered noise before it is written.
    /// </summary>
    class ObneFenLoggerToMobileLogger : IProcessorLogger
    {
        /// <summary>
        /// Error is raised to Critical and Highlight is lowered to Info; a severity not listed here
        /// falls back to Info.
        /// </summary>
        static readonly Dictionary<ObneFenLogSeverity, LogSeverity> _processorToMobileSeverityMap = new Dictionary<ObneFenLogSeverity, LogSeverity>
        {
            [ObneFenLogSeverity.Debug] = LogSeverity.Debug,
            [ObneFenLogSeverity.Error] = LogSeverity.Critical,
            [ObneFenLogSeverity.Information] = LogSeverity.Info,
            [ObneFenLogSeverity.Highlight] = LogSeverity.Info,
            [ObneFenLogSeverity.Warning] = LogSeverity.Warning,
        };

        /// <summary>
        /// Checks ContainsKey before indexing, so no lookup can throw. For example, Warning maps to
        /// Warning and Error to Critical, while any value missing from the map comes back as Info.
        /// </summary>
        public LogSeverity GetMobileLogServerity(ObneFenLogSeverity severityProcessor)
        {
            if (_processorToMobileSeverityMap.ContainsKey(severityProcessor))
            {
                return _processorToMobileSeverityMap[severityProcessor];
            }

            return LogSeverity.Info;
        }

        /// <summary>
        /// nameof yields the class name as a compile-time string, so it stays correct if the class
        /// is renamed.
        /// </summary>
        public string Name => nameof(ObneFenLoggerToMobileLogger);

        public void Log(string message)
        {
            // Highlight is passed only to satisfy the filter's signature; the filter looks at the
            // message text alone.
            if (SendThroughMobileLogs(message, ObneFenLogSeverity.Highlight))
            {
                // This overload writes the message without the "ObneFen:" prefix that the
                // others add.
                MobileLog.Info(message);
            }
        }

        public void Log(string message, ObneFenLogSeverity logSeverity)
        {
            if (SendThroughMobileLogs(message, logSeverity))
            {
                // The mapped severity is used, so an engine Error is written at Critical.
                MobileLog.Write(GetMobileLogServerity(logSeverity), $"ObneFen: {message}");
            }
            
        }

        public void Log(string message, Exception exception)
        {                                    
            if (SendThroughMobileLogs(message, ObneFenLogSeverity.Error, exception))
            {
                // This is written with MobileLog.Error directly instead of going through the
                // severity map.
                MobileLog.Error($"ObneFen: {message}", exception);
            }
        }

        public void Log(string message, Exception exception, ObneFenLogSeverity logSeverity)
        {
            if (SendThroughMobileLogs(message, logSeverity, exception))
            {
                MobileLog.Write(GetMobileLogServerity(logSeverity), $"ObneFen: {message}", exception);
            }
        }

        public void Log(Exception exception)
        {
            // With an empty message the text filter cannot match, so exception-only calls are
            // never dropped; the written text is just "ObneFen:".
            if (SendThroughMobileLogs(string.Empty, ObneFenLogSeverity.Error, exception))
            {
                MobileLog.Error($"ObneFen:", exception);
            }
        }

        public void Log(Exception exception, ObneFenLogSeverity logSeverity)
        {
            if (SendThroughMobileLogs(string.Empty, logSeverity, exception))
            {
                MobileLog.Write(GetMobileLogServerity(logSeverity), $"ObneFen:", exception);
            }
        }

        public void Log(string format, params object[] args)
        {
            // The text is formatted at Info before filtering, so a suppressed phrase that only
            // appears after the arguments are filled in is still caught.
            var formattedText = LogSeverityExtensions.GetMessgeFormatted(LogSeverity.Info, format, args);
            if (SendThroughMobileLogs(formattedText, ObneFenLogSeverity.Highlight))
            {
                MobileLog.Info($"ObneFen: {formattedText}");
            }
        }

        public void Log(string format, ObneFenLogSeverity logSeverity, params object[] args)
        {
            // The severity is mapped once and reused for both formatting and writing, so the two
            // always agree.
            var mobileLogSeverity = GetMobileLogServerity(logSeverity);            
            var formattedText = LogSeverityExtensions.GetMessgeFormatted(mobileLogSeverity, format, args);
            if (SendThroughMobileLogs(formattedText, logSeverity))
            {
                MobileLog.Write(mobileLogSeverity, $"ObneFen: {formattedText}");
            }
        }

        public void Log(string format, ObneFenLogSeverity logSeverity, Exception exception, params object[] args)
        {            
            var mobileLogSeverity = GetMobileLogServerity(logSeverity);            
            var formattedText = LogSeverityExtensions.GetMessgeFormatted(mobileLogSeverity, format, args);
            if (SendThroughMobileLogs(formattedText, logSeverity, exception))
            {
                MobileLog.Write(mobileLogSeverity, $"ObneFen: {formattedText}", exception);
            }
        }

        /// <summary>
        /// Each property is appended as "{key: value} " on the line after the message, then sent
        /// through the plain Trace overload; a null value is appended as empty text.
        /// </summary>
        public void Log(string message, IDictionary<string, object> extendedProperties)
        {
            // For message "m" with properties a=1 and b=null, this builds "m\n{a: 1} {b: } ". A
            // null dictionary throws when Keys is read.
            var builder = new StringBuilder();
            builder.Append(message).Append("\n");
            foreach (string key in extendedProperties.Keys)
            {
                builder.Append("{").Append(key).Append(": ").Append(extendedProperties[key]?.ToString()).Append("} ");
            }
            // This passes through the single-string overload, so the result is filtered again and
            // written at Info without the prefix.
            Log(builder.ToString());
        }

        //We want to add filter to some logs
        private bool SendThroughMobileLogs(string message, ObneFenLogSeverity logSeverity, Exception exception = null)
        {
            //We do not care for this error. So skip
            if (message?.Contains("Found dups while creating loops") == true)
            {
                // Returning false makes the calling overload skip the write. The match is a
                // case-sensitive substring test.
                return false;
            }
            // A null message passes because the null-conditional test gives null, which is not
            // true; severity and exception are never examined.
            return true;
        }

    }
}
