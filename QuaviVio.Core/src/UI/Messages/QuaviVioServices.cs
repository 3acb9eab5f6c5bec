/*
 * Defines two survey messages: one describes an action on a poll, with its identifiers, optional
 * answer data, metadata and context, and the other carries a single UI control command.
 */
using GarmeRia.Quavivio.ObneFen.Common.Client;
using GarmeRia.Messaging.Common;
using System.Collections.Generic;

namespace QuaviVio.Core.UI.Messages
{
    public class QuaviVioSurveyActionMessage : MessageBase
    {
        public QuaviVioSurveyAction Action { get; }
        public string UserPollStateId { get; }
        public long PollId { get; }
        public int QuestionId { get; }

        public string Data { get; }
        /// <summary>
        /// MetaData is the only property that can be changed after construction.
        /// </summary>
        public IDictionary<string, string> MetaData { get; set; }

        public QuavivioSurveyContext SurveyContext { get; }
        public OutboundQuaviVioMessage QuaviVioMessage { get; }

        /// <summary>
        /// Only the action, user poll state id and poll id must be given; questionId defaults to 0,
        /// the other optional arguments default to null, and each is stored as passed.
        /// </summary>
        public QuaviVioSurveyActionMessage(
            QuaviVioSurveyAction action,
            string userPollStateId,
            long pollId,
            int questionId = 0,
            string data = null,
            IDictionary<string, string> metaData = null,
            QuavivioSurveyContext surveyContext = null,
            OutboundQuaviVioMessage quaviVioMessage = null)
        {
            Action = action;
            UserPollStateId = userPollStateId;
            PollId = pollId;
            QuestionId = questionId;
            Data = data;
            // Unlike DeepLinkMessage, a null metaData stays null here.
            MetaData = metaData;
            SurveyContext = surveyContext;
            QuaviVioMessage = quaviVioMessage;
        }
    }
    public class QuaviVioSurveyUiControlMessage : MessageBase
    {
        public QuaviVioSurveyUiControl ControlAction { get; }
        public QuaviVioSurveyUiControlMessage(QuaviVioSurveyUiControl controlAction)
        {
            ControlAction = controlAction;
        }
    }
}
