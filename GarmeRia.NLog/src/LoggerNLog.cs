/*
 * Routes the library's ILogger calls into NLog. Initialize loads an XML configuration from an
 * embedded resource and fetches a logger; before that, Write only echoes the message to the
 * console. Each Write maps the severity to an NLog level, builds an event with the optional
 * exception, and attaches properties merged from LogData's extra data and the caller's dictionary.
 * WriteFormatted formats its arguments and then delegates to Write.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using GarmeRia.Core.Extensions;
using GarmeRia.Core.Reporting;
using GarmeRia.Core.Services;
using NLog;
using NLog.Config;

namespace GarmeRia.NLog
{
    public class LoggerNLog : GarmeRia.Core.Services.ILogger
    {
        public LogData LogData { get; set; }

        private Logger _logger;
        
        /// <summary>
        /// Replaces the process-wide LogManager.Configuration, so it affects every NLog logger;
        /// configResPath is a manifest resource name used both to find the assembly and to open the
        /// stream.
        /// </summary>
        public void Initialize(string configResPath)
        {
            var ass = AssemblyHelpers.GetAssemblyForResource(configResPath);
            var stream = ass.GetManifestResourceStream(configResPath);
            LogManager.Configuration = new XmlLoggingConfiguration(XmlReader.Create(stream), null);
            
            _logger = LogManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Severities map one-to-one onto NLog levels, with Highlight going to Trace and NoLog to
        /// Off.
        /// </summary>
        private readonly Dictionary<LogSeverity, LogLevel> _map = 
            new Dictionary<LogSeverity, LogLevel>
            {
                {LogSeverity.Critical, LogLevel.Fatal},
                {LogSeverity.Error, LogLevel.Error},
                {LogSeverity.Warning, LogLevel.Warn},
                {LogSeverity.Info, LogLevel.Info},
                {LogSeverity.Debug, LogLevel.Debug},
                {LogSeverity.Highlight, LogLevel.Trace},
                {LogSeverity.NoLog, LogLevel.Off},
            };

        /// <summary>
        /// An unmapped severity logs a Critical notice and falls back to Warn; Critical is itself
        /// mapped, so that nested Write does not come back here again.
        /// </summary>
        private LogLevel GetLevel(LogSeverity severity)
        {
            if (!_map.ContainsKey(severity))
            {
                Write(LogSeverity.Critical, 
                    $"{nameof(LoggerNLog)}.{nameof(GetLevel)} does not have map for {severity}.");
                
                return LogLevel.Warn;
            }

            return _map[severity];
        }

        // ILogger implementation
        public void Write(LogSeverity severity, string message, Exception ex = null, IDictionary<string, object> extra = null)
        {
            // Before Initialize, the message goes to the console without a newline, and the
            // exception and extra data are dropped.
            if (_logger == null)
            {
                Console.Write(
                    $"{nameof(LoggerNLog)}.{nameof(Write)} called and {nameof(_logger)} is null: {message}");
                return;
            }

            var level = GetLevel(severity);
            var builder = new LogEventBuilder(_logger, level).Message(message);
            
            if (ex != null)
            {
                builder.Exception(ex);
            }

            var logExtra = BuildLogExtraData(extra);
            if (logExtra != null)
            {
                builder.Properties(logExtra);
            }
            
            builder.Log();
        }

        public void WriteFormatted(LogSeverity severity, string format, params object[] args)
        {
            var message = string.Format(format, args);
            Write(severity, message);
        }
        
        /// <summary>
        /// Starts from LogData's extra data, or from an empty dictionary, then copies caller
        /// entries over it so caller keys win: {App: a} plus {App: b, Id: 1} gives {App: b, Id: 1}.
        /// </summary>
        private IDictionary<string, object> BuildLogExtraData(IDictionary<string, object> extra = null)
        {
            var ret = LogData?.GetExtraData();
            if (ret == null)
            {
                ret = new Dictionary<string, object>();
            }

            if (extra?.Count > 0)
            {
                foreach (var key in extra.Keys)
                {
                    ret[key] = extra[key];
                }
            }

            return ret;
        }
        
        /// <summary>
        /// Returns true only once Initialize has set the logger and LogData has been assigned.
        /// </summary>
        private bool IsReady()
        {
            if (_logger == null)
            {
                return false;
            }
            
            if (LogData == null)
            {
                return false;
            }

            return true;
        }
    }
}
