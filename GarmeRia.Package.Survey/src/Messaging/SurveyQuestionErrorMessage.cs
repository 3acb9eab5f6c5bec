/*
 * Carries one error text for a survey question, set once at construction.
 */
using GarmeRia.Messaging.Common;

namespace GarmeRia.Package.Survey.Messaging
{
    public class SurveyQuestionErrorMessage: MessageBase
    {
        public string Message { get; }

        public SurveyQuestionErrorMessage(string msg)
        {
            Message = msg;
        }
    }
}
