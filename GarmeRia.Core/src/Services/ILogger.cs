/*
 * Declares log severity levels and a logger contract for plain or formatted messages.
 */
using System;
using System.Collections.Generic;

namespace GarmeRia.Core.Services
{
	public enum LogSeverity
	{
		NoLog,
		Highlight,
		Debug,
		Info,
		Warning,
		Error,
		Critical,
		/// <summary>
		/// Aliases: None has the value of NoLog, and ReportAndIgnore has the value of Info.
		/// </summary>
		None = NoLog,
		ReportAndIgnore = Info
	}

	public interface ILogger
	{
		void  Write(LogSeverity severity, string message, Exception ex = null, IDictionary<string, object> extra = null);
		void  WriteFormatted(LogSeverity severity, string format, params  object[] args);
	}
}
