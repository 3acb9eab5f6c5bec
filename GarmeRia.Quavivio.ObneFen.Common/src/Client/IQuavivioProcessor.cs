/*
 * Drives a survey session: each operation takes the shared survey context and returns the next
 * outbound message, whether answering, going back, changing culture, jumping to an ordered
 * question or resuming an aborted action.
 */
namespace GarmeRia.Quavivio.ObneFen.Common.Client
{
    public interface IQuavivioProcessor
    {
        OutboundQuaviVioMessage ProcessAnswer(InboundQuaviVioMessage incomingMessage, QuavivioSurveyContext context);
        OutboundQuaviVioMessage ProcessPrevious(QuavivioSurveyContext context);
        OutboundQuaviVioMessage ChangeLanguage(string culture, QuavivioSurveyContext context);
        OutboundQuaviVioMessage GetOutboundQuaviVioMessage(QuavivioSurveyContext context, int questionOrder); // questionOrder is the ordering of the question
        OutboundQuaviVioMessage ResumeAbortedAction(QuavivioSurveyContext context);
        /// <summary>
        /// Both collaborators have setters, so they can be replaced after construction.
        /// </summary>
        IPathProcessor PathProcessor { get; set; }
        IQuavivioProcessorActionExecuter ActionExecuter { get; set; }

    }
}
