/*
 * Carries a SurveyDataMessageType as a message whose type is fixed once it is constructed.
 */
using GarmeRia.Messaging.Common;

namespace GarmeRia.Package.Survey.Messaging
{
    public class SurveyDataMessage: MessageBase
    {
        public SurveyDataMessageType Type { get; }

        public SurveyDataMessage(SurveyDataMessageType type)
        {
            Type = type;
        }
    }
}
