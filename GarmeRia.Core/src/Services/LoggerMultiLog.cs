using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GarmeRia.Core.Services
{
    /// <summary>
    /// Logging supports multiple loggers, so you can write putout to multiple source at once
    /// Use this to add more then one logger at a time
    /// </summary>
	public class LoggerMultiLog : ILogger
	{
        /// <summary>
        /// Children are kept in insertion order and written to in that order.
        /// </summary>
        public List<ILogger> _loggers = new List<ILogger>();

        /// <summary>
        /// Add another logger to log to
        /// </summary>
		public void Add(ILogger logger)
		{
			// A logger already present, by Equals, is not added twice.
			if (!_loggers.Contains(logger))
			{
				_loggers.Add(logger);
			}
		}


        /// <summary>
        /// Remove logger, so stop logging from it
        /// </summary>
		public bool Remove(ILogger logger)
		{
			if (_loggers.Contains(logger))
			{
				_loggers.Remove(logger);
			}

			// Returns true whether or not the logger was present.
			return true;
		}


        /// <summary>
        /// Write to all loggers added.
        /// </summary>
		public void Write(LogSeverity severity, string message, Exception ex = default(Exception),
			IDictionary<string, object> extra = default(IDictionary<string, object>))
		{
			if (severity == LogSeverity.NoLog) return;

			// The write runs on the thread pool, so Write returns before any child has written.
			// Order between separate calls is not guaranteed.
			Task.Run(() =>
			{
				// An exception from one child is swallowed but skips the remaining children for
				// this message.
				try
				{
					//new thread, send to each logger
					foreach (var logger in _loggers)
					{
						logger.Write(severity, message, ex, extra);
					}
				}
				catch
				{
					//Use caution here, Had lots of issues with Android specific
					//logging routines failing and crashing the os.
				}
			});
		}


        /// <summary>
        /// Write to all loggers added, with params
        /// </summary>
        /// <param name="severity">Priority of message</param>
        /// <param name="format">Message to use as format</param>
        /// <param name="args">additional array of params</param>
		public void WriteFormatted(LogSeverity severity, string format, params object[] args)
		{
			// NoLog severity writes nothing.
			if (severity == LogSeverity.NoLog) return;

			// Runs on the thread pool like Write, with the same swallowing and skip behaviour.
			Task.Run(() =>
			{
				try
				{
					//new thread, send to each logger
					foreach (var logger in _loggers)
					{
						logger.WriteFormatted(severity, format, args);
					}
				}
				catch
				{
					//Use caution here, Had lots of issues with Android specific
					//logging routines failing and crashing the os.
				}
			});

		}
	}
}
