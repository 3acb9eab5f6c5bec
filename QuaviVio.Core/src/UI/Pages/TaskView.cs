/*
 * Enumerates task views, from home through the survey steps to settings home.
 */
namespace QuaviVio.Core.UI.Pages
{
    public enum TaskView
    {
        Home,
        SurveyData,
        SurveyQuestions,
        SurveyFinished,
        SettingsHome,
    }
}
