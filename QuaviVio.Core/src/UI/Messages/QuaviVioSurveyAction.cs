/*
 * Enumerates survey actions: start, resume, send an answer and cancel.
 */
namespace QuaviVio.Core.UI.Messages
{
    public enum QuaviVioSurveyAction
    {
        StartSurvey,
        ResumeSurvey,
        SendAnswer,
        CancelSurvey,
    }
}
