/*
 * Maps a LogSeverity to a display name and builds the text of a log line: a "Name: " header, the
 * message with any extra key/value data, and a footer listing the exception's property values.
 * LoggerConsole calls GetMessage or GetMessgeFormatted to produce the final string it writes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GarmeRia.Core.Extensions;

namespace GarmeRia.Core.Services
{
    public static class LogSeverityExtensions
    {
        /// <summary>
        /// Warning displays as "Warn" and Highlight displays as "Verbose". Any severity missing
        /// from this map displays as "Unknown".
        /// </summary>
        private static readonly Dictionary<LogSeverity, string> _severityMap = new Dictionary<LogSeverity, string>
        {
            {LogSeverity.Critical, "Critical"},
            {LogSeverity.Error, "Error"},
            {LogSeverity.Warning, "Warn"},
            {LogSeverity.Info, "Info"},
            {LogSeverity.Debug, "Debug"},
            {LogSeverity.Highlight, "Verbose"},
            {LogSeverity.NoLog,  "NoLog" },
        };

        /// <summary>
        /// Gets string representation of LogSeverity
        /// </summary>
        /// <param name="severity">Severity to convert to string</param>
        public static string GetDisplayString(this LogSeverity severity)
        {
            if (_severityMap.ContainsKey(severity))
            {
                return _severityMap[severity];
            }

            return "Unknown";
        }

        /// <summary>
        /// Creates log message to send to logger.
        /// </summary>
        public static string GetMessage(LogSeverity severity, string message, Exception ex, IDictionary<string, object> extra)
        {
            var headerMessage = GetMessageHeader(severity);

            var logMessage = new StringBuilder().Append(message);

            if (extra != null)
            {
                // Example: Warning with message "Disk low" and extra {free: 10} gives "Warn: Disk
                // low:\n\t; free 10". Each entry is prefixed by "; ".
                logMessage.Append(":\n\t");
                foreach (var property in extra.Keys)
                {
                    logMessage.Append("; ")
                        .Append(property)
                        .Append(" ")
                        .Append(extra[property].ToString());
                }
            }

            var footerMessage = GetMessageFooter(ex);

            return headerMessage + logMessage + footerMessage;
        }

        public static string GetMessgeFormatted(LogSeverity severity, string format, params object[] args)
        {
            // The header is joined to the format before string.Format runs, so placeholders such
            // as {0} are filled from args in order.
            return string.Format(GetMessageHeader(severity) + format, args);
        }


        public static string GetMessageHeader(LogSeverity severity)
        {
            return GetDisplayString(severity) + ": ";
        }

        public static string GetMessageFooter(Exception ex)
        {
            if (ex != null)
            {

                // Details come from ExceptionExtensions.GetDetails, which gives one "Name = value"
                // line per readable property of the exception.
                return "\n" + ex.GetDetails();
            }

            return string.Empty;
        }
    }
}
