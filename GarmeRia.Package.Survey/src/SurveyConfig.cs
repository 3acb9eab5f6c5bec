/*
 * Holds process-wide survey switches, which are all off by default and change only through the
 * setter methods.
 */
namespace GarmeRia.Package.Survey
{
    public static class SurveyConfig
    {
        private const string DEFAULT_HTML_FILE = "surveyDom.html";

        public static bool ShowAnswers { get; private set; } = false;

        public static bool WriteHtmlFile { get; private set; } = false;

        public static string HtmlFileName { get; private set; } = DEFAULT_HTML_FILE;

        public static bool DoNotSendCompletedSurvey { get; private set; } = false;

        public static bool DoNotSendBackupFiles { get; private set; } = false;

        public static void SetShowAnswers(bool val)
        {
            ShowAnswers = val;
        }

        /// <summary>
        /// Enabling restores the default file name when none is set, so file writing is never
        /// switched on without a name.
        /// </summary>
        public static void SetWriteHtmlFile(bool val)
        {
            if (val && string.IsNullOrEmpty(HtmlFileName))
            {
                HtmlFileName = DEFAULT_HTML_FILE;
            }
            WriteHtmlFile = val;
        }

        /// <summary>
        /// A null or empty name switches file writing off, and a later SetWriteHtmlFile(true) then
        /// falls back to surveyDom.html.
        /// </summary>
        public static void SetHtmlFileName(string val)
        {
            if (string.IsNullOrEmpty(val))
            {
                WriteHtmlFile = false;
            }
            HtmlFileName = val;
        }

        public static void SetDoNotSendCompletedSurvey(bool val)
        {
            DoNotSendCompletedSurvey = val;
        }

        public static void SetDoNotSendBackupFiles(bool val)
        {
            DoNotSendBackupFiles = val;
        }
    }
}
