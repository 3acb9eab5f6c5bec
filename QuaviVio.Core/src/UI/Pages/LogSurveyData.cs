/*
 * Static logging helpers that pass a message, an optional exception and an optional survey context
 * to the shared log writer. Each public method only picks a severity and forwards to one private
 * writer, which attaches the survey's poll id, poll title and user poll state id when a survey is
 * given.
 */
using GarmeRia.Core.Services;
using GarmeRia.Quavivio.ObneFen.Common.Client;
using LogSeverity = GarmeRia.Core.Services.LogSeverity;
using System;
using System.Collections.Generic;

namespace QuaviVio.Core.UI.Pages
{
    /// <summary>
    /// Writes a message to the Log but with the context of the survey included in the message
    /// </summary>
    public static class LogSurveyData
    {
        #region Public methods
        public static void Warning(string msg, Exception ex = null, QuavivioSurveyContext survey = null)
        {
            WriteMessageOut(LogSeverity.Warning, msg, ex, survey);
        }

        public static void Error(string msg, Exception ex = null, QuavivioSurveyContext survey = null)
        {
            WriteMessageOut(LogSeverity.Error, msg, ex, survey);
        }

        /// <summary>
        /// Critical writes at the same Error severity as Error.
        /// </summary>
        public static void Critical(string msg, Exception ex = null, QuavivioSurveyContext survey = null)
        {
            WriteMessageOut(LogSeverity.Error, msg, ex, survey);
        }
        #endregion

        private static void WriteMessageOut(LogSeverity severity, string msg, Exception ex = null, QuavivioSurveyContext survey = null)
        {
            // Without a survey this dictionary stays empty, and null is passed to the log instead
            // of an empty dictionary.
            Dictionary<string, object> dictOut = new Dictionary<string, object>();
            if (survey != null)
            {
                //// write the current survey and UserPollState out
                dictOut.Add("Survey", new
                {
                    Id = survey?.Poll?.Id,
                    Title = survey?.Poll?.Title,
                    StateId = survey?.UserPollState?.Id
                });
            }

            //// write the information out
            GarmeRia.Core.Log.Write(severity, msg, ex, dictOut.Count > 0 ? dictOut : null);
        }
    }
}
