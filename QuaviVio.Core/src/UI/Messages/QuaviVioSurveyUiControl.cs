/*
 * Enumerates survey UI controls, whose only member is Refresh.
 */
namespace QuaviVio.Core.UI.Messages
{
    public enum QuaviVioSurveyUiControl
    {
        Refresh
    }
}
