using System;
using System.Collections.Generic;
using GarmeRia.Core.Services;
using System.Text;

namespace GarmeRia.Core
{
    /// <summary>
    /// Static entry point for logging. Every call goes through LogObject, so SetLogger redirects
    /// all output at once.
    /// </summary>
    public static class Log
    {
        private static ILogger _logObject;

        /// <summary>
        /// Never returns null. If nothing was set, or null was set, a LoggerConsole is created on
        /// first read.
        /// </summary>
        public static ILogger LogObject
        {
            get
            {
                if (_logObject == null)
                {
                    _logObject = new LoggerConsole();
                }
                return _logObject;
            }

            private set { _logObject = value; }
        }

        public static void SetLogger(ILogger logger)
        {
            LogObject = logger;
        }

        /// <summary>
        /// Searches depth first and returns the first match in insertion order, or null. A
        /// LoggerMultiLog itself is never returned; only its children are searched.
        /// </summary>
        public static ILogger FindLogger<T>(this ILogger logger) where T : ILogger
        {
            if (logger is LoggerMultiLog multi)
            {
                foreach (var child in multi._loggers)
                {
                    var found = FindLogger<T>(child);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            else if (logger is T)
            {
                return logger;
            }

            return null;
        }

        public static void Write(LogSeverity severity, string message, Exception ex = null, IDictionary<string, object> extra = null)
        {
            LogObject.Write(severity, message, ex, extra);
        }

        public static void WriteFormatted(LogSeverity severity, string format, params object[] args)
        {
            LogObject.WriteFormatted(severity, format, args);
        }

        /// <summary>
        /// Disabling most of these calls for standard build
        /// </summary>
        private static void NoLog()
        {
        }



        public static void Highlight(string message)
        {
            NoLog();
        }

        /// <summary>
        /// Developer specific messages
        /// </summary>
        public static void Developer(string message)
        {
            NoLog();
        }

        /// <summary>
        /// General flow of app messages
        /// </summary>
        public static void Info(string message)
        {
            LogObject?.Write(LogSeverity.Info, message);
        }

        public static void Info(string message, Exception ex)
        {
            LogObject?.Write(LogSeverity.Info, message, ex);
        }


        /// <summary>
        /// Anything that is current effecting a user experience
        /// even if not considered a crash, should be include here
        /// </summary>
        public static void Warning(string message)
        {
            LogObject?.Write(LogSeverity.Warning, message);
        }

        public static void Warning(string message, Exception ex)
        {
            LogObject?.Write(LogSeverity.Warning, message, ex);
        }

        /// <summary>
        /// Errors are not crashes, as such but things that 
        /// effect user experience
        /// </summary>
        public static void Error(string message)
        {
            LogObject?.Write(LogSeverity.Error, message);
        }

        public static void Error(string message, Exception ex)
        {
            LogObject?.Write(LogSeverity.Error, message, ex);
        }

        public static void PerformanceError(string msg)
        {
            NoLog();
        }

        /// <summary>
        /// Critical is to be used with anything that directly leads to an app crash
        /// or where basic action is not completed, lead to bad or confused user experience.
        /// </summary>
        public static void Critical(string message)
        {
            LogObject?.Write(LogSeverity.Critical, message);
        }

        public static void Critical(string message, Exception ex)
        {
            LogObject?.Write(LogSeverity.Critical, message, ex);
        }


        public static void ThowAndLog(string message)
        {
            LogObject?.Write(LogSeverity.Critical, message);
        }

        public static void ThowAndLog(string message, Exception ex)
        {
            LogObject?.Write(LogSeverity.Critical, message, ex);
        }



        /// <summary>
        /// If i have one set of choices, where all of them like broken, like
        /// and unimplemented code flow. This should be used to capture those without have
        /// to build out a complete second set of options.
        /// </summary>
        public static void NotImplemented(string methodName)
        {
            // Logged at Critical as "In Production! X not implemented yet".
            Critical("In Production! " + methodName + " not implemented yet");
        }

        /// <summary>
        /// Names are joined as "Class.Method" before logging.
        /// </summary>
        public static void NotImplemented(string className, string methodName)
        {
            NotImplemented(className + "." + methodName);
        }


        /// <summary>
        /// Same layout as SurveyError, but with the "Programming Error: " prefix.
        /// </summary>
        public static void SurveyProgrammingError(string errorMsg, long pollId, long pollVersion, long? questionId = null, string questionName = null, Exception ex = null)
        {
            SurveyError(true, errorMsg, pollId, pollVersion, questionId, questionName, ex);
        }
           


        public static void SurveyError(string errorMsg, long pollId, long pollVersion, long? questionId = null, string questionName = null, Exception ex = null)
        {
            SurveyError(false, errorMsg, pollId, pollVersion, questionId, questionName, ex);
        }

        /// <summary>
        /// Logs a survey error to a standard sized message, to be viewed in logs.
        /// </summary>
        private static void SurveyError(bool isProgrammingError, string errorMsg, long pollId, long pollVersion, long? questionId = null, string questionName = null, Exception ex = null)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(isProgrammingError ? "Programming Error: " : "Survey Error: ");
            sb.Append(string.Format("{0}-{1} ", pollId, pollVersion));

            // The question part is added only when questionId has a value. A null questionName
            // then prints as "()".
            if (questionId.HasValue)
            {
                sb.Append(string.Format("question {0} ({1}) ", questionId, questionName));
            }

            sb.Append("- " + errorMsg);

            Error(sb.ToString(), ex);
        }
    }
}
