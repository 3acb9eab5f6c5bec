/*
 * Carries a SurveyExternalActionType plus an optional dictionary of extra data; neither property
 * can be reassigned after construction.
 */
using System.Collections.Generic;
using GarmeRia.Messaging.Common;

namespace GarmeRia.Package.Survey.Messaging
{
    public class SurveyExternalActionMessage: MessageBase
    {
        public SurveyExternalActionType ActionType { get; }
        public IDictionary<string, object> ExtraData { get; }

        public SurveyExternalActionMessage(SurveyExternalActionType type, IDictionary<string,object> extraData = null)
        {
            ActionType = type;
            // The dictionary is stored as given, so ExtraData is null when the caller omits it.
            ExtraData = extraData;
        }
    }
}
