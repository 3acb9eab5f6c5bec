/*
 * Kinds of external survey action, together with the string constants used with them.
 */
using GarmeRia.Package.Survey.Models;

namespace GarmeRia.Package.Survey.Messaging
{
    /// <summary>
    /// Survey external action type.
    /// </summary>
    public enum SurveyExternalActionType
    {
        SetCallback,
        SetNoContact,
        Recording
    }

    public static class SurveyExternalActionConsts
    {
        public const string RECORDING_ACTION_KEY = "RecordingAction";
        public const string CALLBACK_IN_PERSON = "InPerson";
        /// <summary>
        /// This holds the text "TaskType", taken from the PollProgress property name, so it follows
        /// any rename of that property.
        /// </summary>
        public const string CALLBACK_TASK_TYPE = nameof(PollProgress.TaskType);

    }
}
